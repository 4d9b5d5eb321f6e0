/*
 * Defines the token cases that each carry one string (T_INT carries an int), passing a fixed case
 * number to the token base constructor. Static New* factories build these cases and return them
 * typed as token. Payload-free cases such as T_PLUS and T_EOF are read from static properties that
 * return stored instances, and Is* properties recognise any case by comparing Tag with its number.
 * For each case, the number in its base call, its Item attribute, its factory attribute and its
 * Is* check must stay equal. Nested view classes wrap one case object and expose its payload as
 * Item. tokenId and nonTerminalId follow the same pattern with payload-free cases only, and
 * tokenId uses the same numbers as token where both appear (51 to 66 here).
 */
using System;
using System.Diagnostics;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax
{
    // The parts of the token, tokenId and nonTerminalId unions that no other Parser piece holds.
    public static partial class Parser
    {
        public partial class token
        {
            public partial class T_MODIFY
            {
                /// <summary>
                /// Payload of a T_MODIFY case. It is readonly and hidden from the debugger with
                /// DebuggerBrowsableState.Never, which is how every case below treats its own item
                /// field.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly string item;
            }

            /// <summary>
            /// Token case 109, holding one string. The number 109 appears twice, in the base
            /// constructor call and in the Item mapping attribute, and both must change together so
            /// that the FSharp.Core metadata describes this case and not another. DebuggerDisplay
            /// has the debugger evaluate __DebugDisplay() each time the object is shown, and the nq
            /// specifier drops the quotes the debugger would otherwise put around the returned
            /// string.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class T_PROTECTED : token
            {
                /// <summary>
                /// The string payload. Because it is readonly it is fixed once the constructor
                /// finishes. Because it is hidden from the debugger, the value is listed once,
                /// through Item, and not as both a field and a property.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly string item;

                /// <summary>
                /// The constructor is internal, so only code in this assembly can build a
                /// T_PROTECTED, and no outside class can derive from it. The argument is stored as
                /// given with no check: a null or empty string is accepted and comes back unchanged
                /// from Item.
                /// </summary>
                internal T_PROTECTED(string item) : base(109)
                {
                    // C# runs the base constructor call with 109 before this assignment, so the
                    // payload is the last thing set.
                    this.item = item;
                }

                /// <summary>
                /// Marks Item as field 0 of case 109 for FSharp.Core reflection. Every
                /// single-payload case in this file uses index 0.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 109, 0)]
                public string Item => item;
            }

            /// <summary>
            /// Case 110 has the same layout as T_PROTECTED: a readonly string payload, an internal
            /// constructor that passes 110 to token, and an Item property mapped to field 0 of case
            /// 110. The numbers in this first run climb by one down the list, from 109 to 128.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class T_PROFILEEXTENSION : token
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly string item;

                internal T_PROFILEEXTENSION(string item) : base(110)
                {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 110, 0)]
                public string Item => item;
            }

            /// <summary>
            /// Case 111. Its number sits right after 110 for T_PROFILEEXTENSION, so inserting a new
            /// case between them would mean renumbering every later class, its Item attribute and
            /// any check that compares against these values.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class T_PROFILE : token
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly string item;

                internal T_PROFILE(string item) : base(111)
                {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 111, 0)]
                public string Item => item;
            }

            /// <summary>
            /// Case 112 with a single string payload. Nothing here restricts the string, so a
            /// T_PROCEDURE may hold any text, including an empty string or null, and Item returns
            /// exactly that reference.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class T_PROCEDURE : token
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly string item;

                internal T_PROCEDURE(string item) : base(112)
                {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 112, 0)]
                public string Item => item;
            }

            /// <summary>
            /// Case 113. This class and T_PERMISSIONSET at 114 have the same payload shape. Apart
            /// from the class type, the number passed to the base constructor is what tells them
            /// apart, so code that switches on the number must keep 113 and 114 apart.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class T_PERMISSIONSETEXTENSION : token
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly string item;

                internal T_PERMISSIONSETEXTENSION(string item) : base(113)
                {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 113, 0)]
                public string Item => item;
            }

            /// <summary>
            /// Case 114. The constructor stores the string and hands 114 to token. The Item
            /// attribute must repeat 114, or FSharp.Core reflection would tie the property to a
            /// different case.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class T_PERMISSIONSET : token
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly string item;

                internal T_PERMISSIONSET(string item) : base(114)
                {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 114, 0)]
                public string Item => item;
            }

            /// <summary>
            /// Case 115, a single-string case like its neighbours. The class is not sealed, but its
            /// only constructor is internal, so only this assembly can create it or derive from it.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class T_PART : token
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly string item;

                internal T_PART(string item) : base(115)
                {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 115, 0)]
                public string Item => item;
            }

            /// <summary>
            /// Case 116. Like every case here it is Serializable, so runtime serialization can
            /// process it and include the item string it declares.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class T_PAGEEXTENSION : token
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly string item;

                internal T_PAGEEXTENSION(string item) : base(116)
                {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 116, 0)]
                public string Item => item;
            }

            /// <summary>
            /// Case 117 with one string payload. The payload is set only in the constructor and the
            /// field is readonly, so this class offers no way to change its text after
            /// construction.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class T_PAGECUSTOMIZATION : token
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly string item;

                internal T_PAGECUSTOMIZATION(string item) : base(117)
                {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 117, 0)]
                public string Item => item;
            }

            /// <summary>
            /// Case 118. T_PAGE, T_PAGECUSTOMIZATION (117) and T_PAGEEXTENSION (116) are distinct
            /// cases with consecutive numbers. A consumer that wants all three must test each
            /// number, because no shared base other than token groups them.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class T_PAGE : token
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly string item;

                internal T_PAGE(string item) : base(118)
                {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 118, 0)]
                public string Item => item;
            }

            /// <summary>
            /// Case 119. The only instance state this class declares is the item string, which Item
            /// returns as stored.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class T_ORDER : token
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly string item;

                internal T_ORDER(string item) : base(119)
                {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 119, 0)]
                public string Item => item;
            }

            /// <summary>
            /// Case 120. The class name lacks the T_ prefix its neighbours use. Its place in the
            /// numbering comes from the 120 passed to the base constructor and repeated on Item,
            /// not from the name.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class OrToken : token
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly string item;

                internal OrToken(string item) : base(120)
                {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 120, 0)]
                public string Item => item;
            }

            /// <summary>
            /// Case 121, between OrToken at 120 and OfToken at 122. The string is stored unchanged,
            /// with no trimming or case folding, so any normalisation must already have happened in
            /// the caller.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class T_OPTION : token
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly string item;

                internal T_OPTION(string item) : base(121)
                {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 121, 0)]
                public string Item => item;
            }

            /// <summary>
            /// Case 122, another class without the T_ prefix. As with OrToken, the number 122 in
            /// the base call and on Item is what ties it into the union.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class OfToken : token
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly string item;

                internal OfToken(string item) : base(122)
                {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 122, 0)]
                public string Item => item;
            }

            /// <summary>
            /// Case 123. The string that came with the token is kept alongside the case. Code that
            /// only needs the kind can ignore Item and test the number.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class T_NOT : token
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly string item;

                internal T_NOT(string item) : base(123)
                {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 123, 0)]
                public string Item => item;
            }

            /// <summary>
            /// Case 124 with a string payload. The only constructor takes exactly one argument, so
            /// every T_NAMESPACE receives a string reference, though that reference is null if null
            /// was passed.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class T_NAMESPACE : token
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly string item;

                internal T_NAMESPACE(string item) : base(124)
                {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 124, 0)]
                public string Item => item;
            }

            /// <summary>
            /// Case 125, the first of four consecutive MOVE cases that run from 125 to 128. Each is
            /// its own class with its own number, so another such case would need an unused number.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class T_MOVELAST : token
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly string item;

                internal T_MOVELAST(string item) : base(125)
                {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 125, 0)]
                public string Item => item;
            }

            /// <summary>
            /// Case 126. The constructor only passes 126 to token and stores the string, so
            /// creating one allocates just the object itself.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class T_MOVEFIRST : token
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly string item;

                internal T_MOVEFIRST(string item) : base(126)
                {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 126, 0)]
                public string Item => item;
            }

            /// <summary>
            /// Case 127. Item reads the stored field directly on every access, so repeated reads
            /// return the same string reference.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class T_MOVEBEFORE : token
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly string item;

                internal T_MOVEBEFORE(string item) : base(127)
                {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 127, 0)]
                public string Item => item;
            }

            /// <summary>
            /// Case 128, the last of the run that starts at 109. The next class, T_DOTNET, jumps to
            /// 171. The numbers 130 to 170 belong to the cases that the view classes further down
            /// wrap, from T_MOD at 130 to T_DOWNTO at 170.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class T_MOVEAFTER : token
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly string item;

                internal T_MOVEAFTER(string item) : base(128)
                {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 128, 0)]
                public string Item => item;
            }

            /// <summary>
            /// Case 171 starts the second run. That run climbs by one to T_STRING at 212, with 208
            /// taken by the payload-free T_EOF property. The base call and the Item attribute both
            /// use 171.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class T_DOTNET : token
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly string item;

                internal T_DOTNET(string item) : base(171)
                {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 171, 0)]
                public string Item => item;
            }

            /// <summary>
            /// Case 172. Like OrToken and OfToken, the class name omits the T_ prefix, so a search
            /// by a T_ name will not find it. The number 172 is the reliable way to identify the
            /// case.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class DoToken : token
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly string item;

                internal DoToken(string item) : base(172)
                {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 172, 0)]
                public string Item => item;
            }

            /// <summary>
            /// Case 173 with one string payload. Nothing here parses or validates the text. A T_DIV
            /// only records the string it was built with, next to its case number.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class T_DIV : token
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly string item;

                internal T_DIV(string item) : base(173)
                {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 173, 0)]
                public string Item => item;
            }

            /// <summary>
            /// Case 174. It and T_ASCENDING at 192 are separate cases with unrelated numbers, so
            /// code that pairs them cannot derive one tag from the other by arithmetic.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class T_DESCENDING : token
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly string item;

                internal T_DESCENDING(string item) : base(174)
                {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 174, 0)]
                public string Item => item;
            }

            /// <summary>
            /// Case 175. It differs from its single-string neighbours only in its class name and
            /// its number, which is used in both the base call and the Item attribute.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class T_DATASET : token
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly string item;

                internal T_DATASET(string item) : base(175)
                {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 175, 0)]
                public string Item => item;
            }

            /// <summary>
            /// Case 176. Because Item is mapped to field 0 of case 176, FSharp.Core reflection over
            /// the token type reports this property as that case's only field.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class T_DATAITEM : token
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly string item;

                internal T_DATAITEM(string item) : base(176)
                {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 176, 0)]
                public string Item => item;
            }

            /// <summary>
            /// Case 177. Its string sits in a readonly field hidden from the debugger, so what the
            /// debugger shows comes from DebuggerDisplay and Item instead of the raw field.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class T_CUSTOMIZES : token
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly string item;

                internal T_CUSTOMIZES(string item) : base(177)
                {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 177, 0)]
                public string Item => item;
            }

            /// <summary>
            /// Case 178. The constructor is internal, so code outside the assembly can neither
            /// create one directly nor subclass it.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class T_CUSTOMACTION : token
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly string item;

                internal T_CUSTOMACTION(string item) : base(178)
                {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 178, 0)]
                public string Item => item;
            }

            /// <summary>
            /// Case 179 with a string payload, one below T_COUNT at 180. The base call and the Item
            /// attribute use the same number.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class T_CUEGROUP : token
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly string item;

                internal T_CUEGROUP(string item) : base(179)
                {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 179, 0)]
                public string Item => item;
            }

            /// <summary>
            /// Case 180. Item hands back the stored string unchanged and performs no conversion of
            /// any kind.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class T_COUNT : token
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly string item;

                internal T_COUNT(string item) : base(180)
                {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 180, 0)]
                public string Item => item;
            }

            /// <summary>
            /// Case 181, the lowest case in the second run that also has an Is check in this file:
            /// IsT_CONTROLADDIN compares Tag with the same 181.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class T_CONTROLADDIN : token
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly string item;

                internal T_CONTROLADDIN(string item) : base(181)
                {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 181, 0)]
                public string Item => item;
            }

            /// <summary>
            /// Case 182, the first case where all four pieces appear together. This class passes
            /// 182 to token, Item carries 182, NewT_CONST is marked as union case 182 and builds
            /// this class, and IsT_CONST tests Tag against 182. All four must change together.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class T_CONST : token
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly string item;

                internal T_CONST(string item) : base(182)
                {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 182, 0)]
                public string Item => item;
            }

            /// <summary>
            /// Case 183, created through NewT_COLUMN and recognised by IsT_COLUMN, which also use
            /// 183.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class T_COLUMN : token
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly string item;

                internal T_COLUMN(string item) : base(183)
                {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 183, 0)]
                public string Item => item;
            }

            /// <summary>
            /// Case 184. NewT_CODEUNIT builds it and returns it typed as token, so a caller holding
            /// the result sees only the base type until it checks IsT_CODEUNIT or casts.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class T_CODEUNIT : token
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly string item;

                internal T_CODEUNIT(string item) : base(184)
                {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 184, 0)]
                public string Item => item;
            }

            /// <summary>
            /// Case 185. Its string is set once, by the constructor that NewT_CHARTPART calls, and
            /// is read back through Item.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class T_CHARTPART : token
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly string item;

                internal T_CHARTPART(string item) : base(185)
                {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 185, 0)]
                public string Item => item;
            }

            /// <summary>
            /// Case 186 with one string payload. NewT_CASE and IsT_CASE both use 186.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class T_CASE : token
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly string item;

                internal T_CASE(string item) : base(186)
                {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 186, 0)]
                public string Item => item;
            }

            /// <summary>
            /// Case 187. The class only stores the string, so two T_BREAK objects built from equal
            /// strings are still two objects. Whether they compare equal depends on what token
            /// defines.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class T_BREAK : token
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly string item;

                internal T_BREAK(string item) : base(187)
                {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 187, 0)]
                public string Item => item;
            }

            /// <summary>
            /// Case 188, constructed by NewT_BEGIN and checked by IsT_BEGIN, all three using 188.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class T_BEGIN : token
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly string item;

                internal T_BEGIN(string item) : base(188)
                {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 188, 0)]
                public string Item => item;
            }

            /// <summary>
            /// Case 189 with a string payload. It is Serializable like the rest of this run, so its
            /// item string is part of the object's serialized state.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class T_AVERAGE : token
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly string item;

                internal T_AVERAGE(string item) : base(189)
                {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 189, 0)]
                public string Item => item;
            }

            /// <summary>
            /// Case 190. Because the only constructor takes one argument, a T_ASSERTERROR cannot be
            /// created without a string reference being supplied, even if that reference is null.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class T_ASSERTERROR : token
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly string item;

                internal T_ASSERTERROR(string item) : base(190)
                {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 190, 0)]
                public string Item => item;
            }

            /// <summary>
            /// Case 191, made by NewT_ASSEMBLY and tested by IsT_ASSEMBLY.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class T_ASSEMBLY : token
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly string item;

                internal T_ASSEMBLY(string item) : base(191)
                {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 191, 0)]
                public string Item => item;
            }

            /// <summary>
            /// Case 192. As noted for T_DESCENDING at 174, the two are independent cases whose
            /// numbers have no fixed offset between them.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class T_ASCENDING : token
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly string item;

                internal T_ASCENDING(string item) : base(192)
                {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 192, 0)]
                public string Item => item;
            }

            /// <summary>
            /// Case 193. The factory is named NewT_AS and the check IsT_AS, while the class is
            /// AsToken, so the factory and check follow the T_ naming and the class does not.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class AsToken : token
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly string item;

                internal AsToken(string item) : base(193)
                {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 193, 0)]
                public string Item => item;
            }

            /// <summary>
            /// Case 194 holding one string, created through NewT_ARRAY and matched by IsT_ARRAY.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class T_ARRAY : token
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly string item;

                internal T_ARRAY(string item) : base(194)
                {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 194, 0)]
                public string Item => item;
            }

            /// <summary>
            /// Case 195. Item returns the field's reference without copying, since .NET strings are
            /// immutable.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class T_AREA : token
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly string item;

                internal T_AREA(string item) : base(195)
                {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 195, 0)]
                public string Item => item;
            }

            /// <summary>
            /// Case 196, the number used by both NewT_AND and IsT_AND.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class T_AND : token
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly string item;

                internal T_AND(string item) : base(196)
                {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 196, 0)]
                public string Item => item;
            }

            /// <summary>
            /// Case 197, directly before T_ANALYSISVIEW at 198. The plural and singular names are
            /// separate cases with separate classes, and neither Is check matches the other.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class T_ANALYSISVIEWS : token
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly string item;

                internal T_ANALYSISVIEWS(string item) : base(197)
                {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 197, 0)]
                public string Item => item;
            }

            /// <summary>
            /// Case 198. The Item attribute and the base call both use 198, matching
            /// NewT_ANALYSISVIEW.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class T_ANALYSISVIEW : token
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly string item;

                internal T_ANALYSISVIEW(string item) : base(198)
                {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 198, 0)]
                public string Item => item;
            }

            /// <summary>
            /// Case 199, the first of five ADD cases numbered 199 to 203. Each has its own factory
            /// with the matching number.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class T_ADDLAST : token
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly string item;

                internal T_ADDLAST(string item) : base(199)
                {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 199, 0)]
                public string Item => item;
            }

            /// <summary>
            /// Case 200. The constructor stores its argument as given, so an empty string produces
            /// a T_ADDFIRST whose Item is empty, with no error.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class T_ADDFIRST : token
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly string item;

                internal T_ADDFIRST(string item) : base(200)
                {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 200, 0)]
                public string Item => item;
            }

            /// <summary>
            /// Case 201, paired with NewT_ADDBEFORE and IsT_ADDBEFORE.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class T_ADDBEFORE : token
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly string item;

                internal T_ADDBEFORE(string item) : base(201)
                {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 201, 0)]
                public string Item => item;
            }

            /// <summary>
            /// Case 202, the last of the positional ADD cases before plain T_ADD at 203.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class T_ADDAFTER : token
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly string item;

                internal T_ADDAFTER(string item) : base(202)
                {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 202, 0)]
                public string Item => item;
            }

            /// <summary>
            /// Case 203. Its name is a prefix of T_ADDAFTER and the others, but it is a separate
            /// case, and IsT_ADD is true only for 203, not for 199 to 202.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class T_ADD : token
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly string item;

                internal T_ADD(string item) : base(203)
                {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 203, 0)]
                public string Item => item;
            }

            /// <summary>
            /// Case 204, before T_ACTIONREF at 205 and T_ACTION at 206. The three share no base
            /// class other than token.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class T_ACTIONS : token
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly string item;

                internal T_ACTIONS(string item) : base(204)
                {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 204, 0)]
                public string Item => item;
            }

            /// <summary>
            /// Case 205, built by NewT_ACTIONREF and tested by IsT_ACTIONREF, both numbered 205.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class T_ACTIONREF : token
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly string item;

                internal T_ACTIONREF(string item) : base(205)
                {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 205, 0)]
                public string Item => item;
            }

            /// <summary>
            /// Case 206. As with T_ADD, IsT_ACTION is true only for 206, so cases 204 and 205 do
            /// not satisfy it.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class T_ACTION : token
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly string item;

                internal T_ACTION(string item) : base(206)
                {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 206, 0)]
                public string Item => item;
            }

            /// <summary>
            /// Case 207. Its factory is NewT_ID and its check IsT_ID, while the class is IdToken.
            /// The next number, 208, is T_EOF, which has no payload and no class of its own here
            /// and is read from the T_EOF property.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class IdToken : token
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly string item;

                internal IdToken(string item) : base(207)
                {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 207, 0)]
                public string Item => item;
            }

            /// <summary>
            /// Case 209, one past T_EOF at 208. Single-string classes resume here and run to
            /// T_STRING at 212.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class T_DATETIME : token
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly string item;

                internal T_DATETIME(string item) : base(209)
                {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 209, 0)]
                public string Item => item;
            }

            /// <summary>
            /// Case 210. The text is kept as a string and is not parsed into any date or time type
            /// in this class, so malformed text is stored as it arrived.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class T_TIME : token
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly string item;

                internal T_TIME(string item) : base(210)
                {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 210, 0)]
                public string Item => item;
            }

            /// <summary>
            /// Case 211, which also keeps its text as the unparsed string that NewT_DATE passes in.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class T_DATE : token
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly string item;

                internal T_DATE(string item) : base(211)
                {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 211, 0)]
                public string Item => item;
            }

            /// <summary>
            /// Case 212, the last single-string class in this run. After it, the factories for 213
            /// (T_BIGINT) and 215 (T_REAL) also take strings, while 214 (T_INT) takes an int.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class T_STRING : token
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly string item;

                internal T_STRING(string item) : base(212)
                {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 212, 0)]
                public string Item => item;
            }

            /// <summary>
            /// Factory for case 31. It builds a T_PROPERTYTYPE_TEXTEXPRESSION from the string and
            /// returns it typed as token, so callers must use IsT_PROPERTYTYPE_TEXTEXPRESSION (Tag
            /// 31) or a type test to recover the case. Each call allocates a new object.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 31)]
            public static token NewT_PROPERTYTYPE_TEXTEXPRESSION(string item) => new T_PROPERTYTYPE_TEXTEXPRESSION(item);

            /// <summary>
            /// Factory for case 32. The attribute number matches IsT_PROPERTYTYPE_TABLEVIEW, which
            /// tests Tag against 32. A null item is passed straight through to the constructor.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 32)]
            public static token NewT_PROPERTYTYPE_TABLEVIEW(string item) => new T_PROPERTYTYPE_TABLEVIEW(item);

            /// <summary>
            /// Factory for case 33. Two calls with the same text produce two distinct objects,
            /// because the factory always uses new.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 33)]
            public static token NewT_PROPERTYTYPE_TABLERELATION(string item) => new T_PROPERTYTYPE_TABLERELATION(item);

            /// <summary>
            /// Builds case 34, which IsT_PROPERTYTYPE_TABLEFILTER recognises later by the same
            /// number.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 34)]
            public static token NewT_PROPERTYTYPE_TABLEFILTER(string item) => new T_PROPERTYTYPE_TABLEFILTER(item);

            /// <summary>
            /// Factory for case 35. The union-case attribute and the Is check both use 35.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 35)]
            public static token NewT_PROPERTYTYPE_STYLEEXPRESSION(string item) => new T_PROPERTYTYPE_STYLEEXPRESSION(item);

            /// <summary>
            /// Builds case 36. The string is whatever the caller passes, with no unquoting or
            /// validation in the factory.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 36)]
            public static token NewT_PROPERTYTYPE_STRINGLITERAL(string item) => new T_PROPERTYTYPE_STRINGLITERAL(item);

            /// <summary>
            /// Factory for case 37, checked by IsT_PROPERTYTYPE_REFERENCE.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 37)]
            public static token NewT_PROPERTYTYPE_REFERENCE(string item) => new T_PROPERTYTYPE_REFERENCE(item);

            /// <summary>
            /// Builds case 38. The constructor it calls is the only place this case's payload is
            /// set.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 38)]
            public static token NewT_PROPERTYTYPE_PERMISSION(string item) => new T_PROPERTYTYPE_PERMISSION(item);

            /// <summary>
            /// Factory for case 39, matched by IsT_PROPERTYTYPE_PAGEFIELDREFERENCE comparing Tag
            /// with 39.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 39)]
            public static token NewT_PROPERTYTYPE_PAGEFIELDREFERENCE(string item) => new T_PROPERTYTYPE_PAGEFIELDREFERENCE(item);

            /// <summary>
            /// Builds case 40 from a string and returns it as the base token type.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 40)]
            public static token NewT_PROPERTYTYPE_ORDERBY(string item) => new T_PROPERTYTYPE_ORDERBY(item);

            /// <summary>
            /// Factory for case 41. The values arrive as one string, and the factory keeps them
            /// that way without splitting.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 41)]
            public static token NewT_PROPERTYTYPE_OPTIONVALUES(string item) => new T_PROPERTYTYPE_OPTIONVALUES(item);

            /// <summary>
            /// Builds case 42, recognised by IsT_PROPERTYTYPE_OBJECTREFERENCE.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 42)]
            public static token NewT_PROPERTYTYPE_OBJECTREFERENCE(string item) => new T_PROPERTYTYPE_OBJECTREFERENCE(item);

            /// <summary>
            /// Factory for case 43. Like the others, it wraps one string and returns the base token
            /// type.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 43)]
            public static token NewT_PROPERTYTYPE_MULTILANGUAGE(string item) => new T_PROPERTYTYPE_MULTILANGUAGE(item);

            /// <summary>
            /// Builds case 44, which a later Tag == 44 test identifies.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 44)]
            public static token NewT_PROPERTYTYPE_MEMBERREFERENCE(string item) => new T_PROPERTYTYPE_MEMBERREFERENCE(item);

            /// <summary>
            /// Factory for case 45. This case is separate from T_PROPERTYTYPE_LITERAL at 46 and
            /// from T_PROPERTYTYPE_ENUMLITERAL at 54, so a check for one does not match the others.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 45)]
            public static token NewT_PROPERTYTYPE_LITERALORENUMLITERAL(string item) => new T_PROPERTYTYPE_LITERALORENUMLITERAL(item);

            /// <summary>
            /// Builds case 46, the highest property-type factory here. The property-type view
            /// classes below continue from 51.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 46)]
            public static token NewT_PROPERTYTYPE_LITERAL(string item) => new T_PROPERTYTYPE_LITERAL(item);

            /// <summary>
            /// Factory for case 182. It returns a new T_CONST typed as token, and the result passes
            /// IsT_CONST.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 182)]
            public static token NewT_CONST(string item) => new T_CONST(item);

            /// <summary>
            /// Factory for case 183, building a T_COLUMN.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 183)]
            public static token NewT_COLUMN(string item) => new T_COLUMN(item);

            /// <summary>
            /// Builds case 184. The returned token answers true to IsT_CODEUNIT.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 184)]
            public static token NewT_CODEUNIT(string item) => new T_CODEUNIT(item);

            /// <summary>
            /// Factory for case 185, wrapping the string in a T_CHARTPART.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 185)]
            public static token NewT_CHARTPART(string item) => new T_CHARTPART(item);

            /// <summary>
            /// Builds case 186. The class, this attribute and IsT_CASE share that number.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 186)]
            public static token NewT_CASE(string item) => new T_CASE(item);

            /// <summary>
            /// Factory for case 187, returning a fresh T_BREAK each call.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 187)]
            public static token NewT_BREAK(string item) => new T_BREAK(item);

            /// <summary>
            /// Builds case 188 from the given string.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 188)]
            public static token NewT_BEGIN(string item) => new T_BEGIN(item);

            /// <summary>
            /// Factory for case 189, a T_AVERAGE typed as token.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 189)]
            public static token NewT_AVERAGE(string item) => new T_AVERAGE(item);

            /// <summary>
            /// Builds case 190. The string is not inspected here.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 190)]
            public static token NewT_ASSERTERROR(string item) => new T_ASSERTERROR(item);

            /// <summary>
            /// Factory for case 191, producing a T_ASSEMBLY.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 191)]
            public static token NewT_ASSEMBLY(string item) => new T_ASSEMBLY(item);

            /// <summary>
            /// Builds case 192. Its counterpart T_DESCENDING at 174 is built elsewhere, not by this
            /// factory.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 192)]
            public static token NewT_ASCENDING(string item) => new T_ASCENDING(item);

            /// <summary>
            /// Factory for case 193. The class it builds is AsToken, not a class named T_AS.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 193)]
            public static token NewT_AS(string item) => new AsToken(item);

            /// <summary>
            /// Builds case 194, a T_ARRAY holding the given string.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 194)]
            public static token NewT_ARRAY(string item) => new T_ARRAY(item);

            /// <summary>
            /// Factory for case 195, producing a T_AREA.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 195)]
            public static token NewT_AREA(string item) => new T_AREA(item);

            /// <summary>
            /// Builds case 196. IsT_AND is true for what this returns.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 196)]
            public static token NewT_AND(string item) => new T_AND(item);

            /// <summary>
            /// Factory for case 197, the plural form, distinct from NewT_ANALYSISVIEW at 198.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 197)]
            public static token NewT_ANALYSISVIEWS(string item) => new T_ANALYSISVIEWS(item);

            /// <summary>
            /// Builds case 198, the singular form.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 198)]
            public static token NewT_ANALYSISVIEW(string item) => new T_ANALYSISVIEW(item);

            /// <summary>
            /// Factory for case 199, the first of the ADD cases.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 199)]
            public static token NewT_ADDLAST(string item) => new T_ADDLAST(item);

            /// <summary>
            /// Builds case 200 from the given string.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 200)]
            public static token NewT_ADDFIRST(string item) => new T_ADDFIRST(item);

            /// <summary>
            /// Factory for case 201, producing a T_ADDBEFORE.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 201)]
            public static token NewT_ADDBEFORE(string item) => new T_ADDBEFORE(item);

            /// <summary>
            /// Builds case 202, a T_ADDAFTER typed as token.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 202)]
            public static token NewT_ADDAFTER(string item) => new T_ADDAFTER(item);

            /// <summary>
            /// Factory for case 203. The result satisfies IsT_ADD but none of the checks for 199 to
            /// 202.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 203)]
            public static token NewT_ADD(string item) => new T_ADD(item);

            /// <summary>
            /// Builds case 204, a T_ACTIONS.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 204)]
            public static token NewT_ACTIONS(string item) => new T_ACTIONS(item);

            /// <summary>
            /// Factory for case 205, producing a T_ACTIONREF.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 205)]
            public static token NewT_ACTIONREF(string item) => new T_ACTIONREF(item);

            /// <summary>
            /// Builds case 206. Only IsT_ACTION among the action checks is true for it.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 206)]
            public static token NewT_ACTION(string item) => new T_ACTION(item);

            /// <summary>
            /// Factory for case 207, which builds an IdToken despite the T_ID naming of the factory
            /// and its check.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 207)]
            public static token NewT_ID(string item) => new IdToken(item);

            /// <summary>
            /// Factory for case 209. No factory exists for 208, because T_EOF carries no payload
            /// and is read from a property instead.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 209)]
            public static token NewT_DATETIME(string item) => new T_DATETIME(item);

            /// <summary>
            /// Builds case 210, storing the text unparsed.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 210)]
            public static token NewT_TIME(string item) => new T_TIME(item);

            /// <summary>
            /// Factory for case 211. The string is passed through unchanged to T_DATE.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 211)]
            public static token NewT_DATE(string item) => new T_DATE(item);

            /// <summary>
            /// Builds case 212, a T_STRING wrapping the given text.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 212)]
            public static token NewT_STRING(string item) => new T_STRING(item);

            /// <summary>
            /// Factory for case 213. The value arrives as a string and stays one, so digits beyond
            /// the range of int or long are kept intact as text.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 213)]
            public static token NewT_BIGINT(string item) => new T_BIGINT(item);

            /// <summary>
            /// Case 214 is the only factory here that takes an int. It builds an IntToken, which is
            /// why IntDebugView's Item returns int rather than string. The parameter type limits
            /// values to the Int32 range, from -2147483648 to 2147483647.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 214)]
            public static token NewT_INT(int item) => new IntToken(item);

            /// <summary>
            /// Factory for case 215. The number is kept as text, so no floating-point rounding
            /// happens here.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 215)]
            public static token NewT_REAL(string item) => new T_REAL(item);

            /// <summary>
            /// Payload-free case 18. The property returns the instance held in
            /// _unique_T_ANNOTATION_LBRACK and does not allocate, so reads share that stored
            /// object. Cases 18 to 30 and 208 in this file are all of this kind.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 18)]
            public static token T_ANNOTATION_LBRACK => _unique_T_ANNOTATION_LBRACK;

            /// <summary>
            /// Case 19, read from its stored instance. It has no New factory because there is no
            /// payload to pass.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 19)]
            public static token T_RBRACK => _unique_T_RBRACK;

            /// <summary>
            /// Case 20, returned from _unique_T_PLUS. No new token is built per read.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 20)]
            public static token T_PLUS => _unique_T_PLUS;

            /// <summary>
            /// Case 21, a stored instance like T_PLUS at 20 but a separate case with its own
            /// number.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 21)]
            public static token T_MINUS => _unique_T_MINUS;

            /// <summary>
            /// Case 22, returned from its stored field on every read.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 22)]
            public static token T_MULT => _unique_T_MULT;

            /// <summary>
            /// Case 23, payload-free and recognised by IsT_FSLASH comparing Tag with 23.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 23)]
            public static token T_FSLASH => _unique_T_FSLASH;

            /// <summary>
            /// Case 24. Since it carries no text, code that needs the source characters cannot get
            /// them from this case.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 24)]
            public static token T_COMMA => _unique_T_COMMA;

            /// <summary>
            /// Case 25, returned from _unique_T_ASSIGN.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 25)]
            public static token T_ASSIGN => _unique_T_ASSIGN;

            /// <summary>
            /// Case 26, a stored payload-free instance.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 26)]
            public static token T_NOTEQUAL => _unique_T_NOTEQUAL;

            /// <summary>
            /// Case 27. It is distinct from T_GE at 28, so each needs its own check.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 27)]
            public static token T_LE => _unique_T_LE;

            /// <summary>
            /// Case 28, returned from _unique_T_GE.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 28)]
            public static token T_GE => _unique_T_GE;

            /// <summary>
            /// Case 29. It is a different case from T_DOTDOT at 30, and IsT_DOT does not match 30.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 29)]
            public static token T_DOT => _unique_T_DOT;

            /// <summary>
            /// Case 30, the last of the low-numbered payload-free cases. The property-type string
            /// cases start right after it at 31.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 30)]
            public static token T_DOTDOT => _unique_T_DOTDOT;

            /// <summary>
            /// Case 208. It is payload-free like 18 to 30 but numbered among the string cases,
            /// between T_ID at 207 and T_DATETIME at 209.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 208)]
            public static token T_EOF => _unique_T_EOF;

            /// <summary>
            /// True when Tag is 18, the case returned by T_ANNOTATION_LBRACK. Every Is property
            /// below is hidden from the debugger, so the debugger lists the payload instead of a
            /// long column of booleans.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsT_ANNOTATION_LBRACK => Tag == 18;

            /// <summary>
            /// True when Tag is 19.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsT_RBRACK => Tag == 19;

            /// <summary>
            /// True when Tag is 20, matching the instance returned by T_PLUS.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsT_PLUS => Tag == 20;

            /// <summary>
            /// True when Tag is 21. A T_PLUS token gives false here because its number is 20.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsT_MINUS => Tag == 21;

            /// <summary>
            /// True when Tag is 22.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsT_MULT => Tag == 22;

            /// <summary>
            /// True when Tag is 23, the T_FSLASH case.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsT_FSLASH => Tag == 23;

            /// <summary>
            /// True when Tag is 24.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsT_COMMA => Tag == 24;

            /// <summary>
            /// True when Tag is 25, the number of the T_ASSIGN instance.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsT_ASSIGN => Tag == 25;

            /// <summary>
            /// True when Tag is 26.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsT_NOTEQUAL => Tag == 26;

            /// <summary>
            /// True when Tag is 27. It does not also match 28, so it is not a combined test for
            /// T_LE and T_GE.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsT_LE => Tag == 27;

            /// <summary>
            /// True when Tag is 28.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsT_GE => Tag == 28;

            /// <summary>
            /// True when Tag is 29 only, so a T_DOTDOT token at 30 gives false.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsT_DOT => Tag == 29;

            /// <summary>
            /// True when Tag is 30.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsT_DOTDOT => Tag == 30;

            /// <summary>
            /// True for case 31, the number NewT_PROPERTYTYPE_TEXTEXPRESSION also carries.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsT_PROPERTYTYPE_TEXTEXPRESSION => Tag == 31;

            /// <summary>
            /// True for case 32, as built by NewT_PROPERTYTYPE_TABLEVIEW.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsT_PROPERTYTYPE_TABLEVIEW => Tag == 32;

            /// <summary>
            /// True for case 33.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsT_PROPERTYTYPE_TABLERELATION => Tag == 33;

            /// <summary>
            /// True for case 34, the table-filter property case.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsT_PROPERTYTYPE_TABLEFILTER => Tag == 34;

            /// <summary>
            /// True for case 35.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsT_PROPERTYTYPE_STYLEEXPRESSION => Tag == 35;

            /// <summary>
            /// True for case 36, whose factory takes the string as given.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsT_PROPERTYTYPE_STRINGLITERAL => Tag == 36;

            /// <summary>
            /// True for case 37.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsT_PROPERTYTYPE_REFERENCE => Tag == 37;

            /// <summary>
            /// True for case 38.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsT_PROPERTYTYPE_PERMISSION => Tag == 38;

            /// <summary>
            /// True for case 39, matching NewT_PROPERTYTYPE_PAGEFIELDREFERENCE.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsT_PROPERTYTYPE_PAGEFIELDREFERENCE => Tag == 39;

            /// <summary>
            /// True for case 40.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsT_PROPERTYTYPE_ORDERBY => Tag == 40;

            /// <summary>
            /// True for case 41.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsT_PROPERTYTYPE_OPTIONVALUES => Tag == 41;

            /// <summary>
            /// True for case 42.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsT_PROPERTYTYPE_OBJECTREFERENCE => Tag == 42;

            /// <summary>
            /// True for case 43.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsT_PROPERTYTYPE_MULTILANGUAGE => Tag == 43;

            /// <summary>
            /// True for case 44.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsT_PROPERTYTYPE_MEMBERREFERENCE => Tag == 44;

            /// <summary>
            /// True for case 45 only. Literal (46) and enum-literal (54) tokens give false.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsT_PROPERTYTYPE_LITERALORENUMLITERAL => Tag == 45;

            /// <summary>
            /// True for case 46, the highest property-type number with a factory here.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsT_PROPERTYTYPE_LITERAL => Tag == 46;

            /// <summary>
            /// True when Tag is 181, the number T_CONTROLADDIN passes to its base constructor.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsT_CONTROLADDIN => Tag == 181;

            /// <summary>
            /// True when Tag is 182, agreeing with T_CONST's base call, its Item attribute and
            /// NewT_CONST.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsT_CONST => Tag == 182;

            /// <summary>
            /// True for case 183, a T_COLUMN.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsT_COLUMN => Tag == 183;

            /// <summary>
            /// True for case 184. This is the way to tell a T_CODEUNIT apart when only a token
            /// reference is held.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsT_CODEUNIT => Tag == 184;

            /// <summary>
            /// True for case 185.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsT_CHARTPART => Tag == 185;

            /// <summary>
            /// True for case 186.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsT_CASE => Tag == 186;

            /// <summary>
            /// True for case 187.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsT_BREAK => Tag == 187;

            /// <summary>
            /// True for case 188.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsT_BEGIN => Tag == 188;

            /// <summary>
            /// True for case 189.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsT_AVERAGE => Tag == 189;

            /// <summary>
            /// True for case 190.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsT_ASSERTERROR => Tag == 190;

            /// <summary>
            /// True for case 191.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsT_ASSEMBLY => Tag == 191;

            /// <summary>
            /// True for case 192. A T_DESCENDING token (174) gives false.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsT_ASCENDING => Tag == 192;

            /// <summary>
            /// True for case 193, which is the AsToken class even though the check is named IsT_AS.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsT_AS => Tag == 193;

            /// <summary>
            /// True for case 194.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsT_ARRAY => Tag == 194;

            /// <summary>
            /// True for case 195.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsT_AREA => Tag == 195;

            /// <summary>
            /// True for case 196.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsT_AND => Tag == 196;

            /// <summary>
            /// True for case 197, the plural form only.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsT_ANALYSISVIEWS => Tag == 197;

            /// <summary>
            /// True for case 198, the singular form only.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsT_ANALYSISVIEW => Tag == 198;

            /// <summary>
            /// True for case 199.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsT_ADDLAST => Tag == 199;

            /// <summary>
            /// True for case 200.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsT_ADDFIRST => Tag == 200;

            /// <summary>
            /// True for case 201.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsT_ADDBEFORE => Tag == 201;

            /// <summary>
            /// True for case 202.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsT_ADDAFTER => Tag == 202;

            /// <summary>
            /// True only for case 203. The positional ADD cases 199 to 202 give false.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsT_ADD => Tag == 203;

            /// <summary>
            /// True for case 204.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsT_ACTIONS => Tag == 204;

            /// <summary>
            /// True for case 205.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsT_ACTIONREF => Tag == 205;

            /// <summary>
            /// True only for case 206. ACTIONS at 204 and ACTIONREF at 205 give false.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsT_ACTION => Tag == 206;

            /// <summary>
            /// True for case 207, the IdToken class.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsT_ID => Tag == 207;

            /// <summary>
            /// True when Tag is 208, the T_EOF case. The string classes shown here pass other
            /// numbers, so a string token with empty text does not satisfy this check.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsT_EOF => Tag == 208;

            /// <summary>
            /// True for case 209.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsT_DATETIME => Tag == 209;

            /// <summary>
            /// True for case 210.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsT_TIME => Tag == 210;

            /// <summary>
            /// True for case 211.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsT_DATE => Tag == 211;

            /// <summary>
            /// True for case 212, the T_STRING class.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsT_STRING => Tag == 212;

            /// <summary>
            /// True for case 213, the number shared by NewT_BIGINT and BigIntDebugView.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsT_BIGINT => Tag == 213;

            /// <summary>
            /// True for case 214, the only case here whose payload is an int.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsT_INT => Tag == 214;

            /// <summary>What the debugger shows of a T_FIXED token: its text.</summary>
            internal sealed class FixedTokenView
            {
                /// <summary>
                /// The wrapped T_FIXED, hidden from the debugger so that only Item, the token's
                /// payload, appears in the view.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal T_FIXED _obj;

                /// <summary>
                /// Accepts the token without checking it. A view built with null has an Item that
                /// throws NullReferenceException when read.
                /// </summary>
                public FixedTokenView(T_FIXED obj)
                {
                    _obj = obj;
                }

                /// <summary>
                /// Reads the wrapped token's item field directly and carries the mapping for field
                /// 0 of case 150, so the view presents the value under that case's own field
                /// identity.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 150, 0)]
                public string Item => _obj.item;
            }

            /// <summary>What the debugger shows of a T_FILTER token: its text.</summary>
            internal sealed class FilterTokenView
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal T_FILTER _obj;

                public FilterTokenView(T_FILTER obj)
                {
                    _obj = obj;
                }

                /// <summary>
                /// Field 0 of case 151. Returns the T_FILTER's item string straight from the field,
                /// with no null guard on _obj.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 151, 0)]
                public string Item => _obj.item;
            }

            /// <summary>What the debugger shows of a T_FILEUPLOADACTION token: its text.</summary>
            internal sealed class FileuploadactionTokenView
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal T_FILEUPLOADACTION _obj;

                public FileuploadactionTokenView(T_FILEUPLOADACTION obj)
                {
                    _obj = obj;
                }

                /// <summary>
                /// Field 0 of case 152, read from the wrapped T_FILEUPLOADACTION.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 152, 0)]
                public string Item => _obj.item;
            }

            /// <summary>What the debugger shows of a T_FIELDS token: its text.</summary>
            internal sealed class FieldsTokenView
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal T_FIELDS _obj;

                public FieldsTokenView(T_FIELDS obj)
                {
                    _obj = obj;
                }

                /// <summary>
                /// Field 0 of case 153. The view holds a reference to the token, not a copy, so it
                /// always reports the token's stored string.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 153, 0)]
                public string Item => _obj.item;
            }

            /// <summary>What the debugger shows of a T_FIELDGROUPS token: its text.</summary>
            internal sealed class FieldgroupsTokenView
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal T_FIELDGROUPS _obj;

                public FieldgroupsTokenView(T_FIELDGROUPS obj)
                {
                    _obj = obj;
                }

                /// <summary>
                /// Field 0 of case 154, the plural FIELDGROUPS case. FieldgroupTokenView covers the
                /// singular case at 155.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 154, 0)]
                public string Item => _obj.item;
            }

            /// <summary>What the debugger shows of a T_FIELDGROUP token: its text.</summary>
            internal sealed class FieldgroupTokenView
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal T_FIELDGROUP _obj;

                public FieldgroupTokenView(T_FIELDGROUP obj)
                {
                    _obj = obj;
                }

                /// <summary>
                /// Field 0 of case 155, the T_FIELDGROUP payload.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 155, 0)]
                public string Item => _obj.item;
            }

            /// <summary>What the debugger shows of a T_FIELDELEMENT token: its text.</summary>
            internal sealed class FieldelementTokenView
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal T_FIELDELEMENT _obj;

                public FieldelementTokenView(T_FIELDELEMENT obj)
                {
                    _obj = obj;
                }

                /// <summary>
                /// Field 0 of case 156.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 156, 0)]
                public string Item => _obj.item;
            }

            /// <summary>What the debugger shows of a T_FIELDATTRIBUTE token: its text.</summary>
            internal sealed class FieldattributeTokenView
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal T_FIELDATTRIBUTE _obj;

                public FieldattributeTokenView(T_FIELDATTRIBUTE obj)
                {
                    _obj = obj;
                }

                /// <summary>
                /// Field 0 of case 157, read from T_FIELDATTRIBUTE.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 157, 0)]
                public string Item => _obj.item;
            }

            /// <summary>What the debugger shows of a T_FIELD token: its text.</summary>
            internal sealed class FieldTokenView
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal T_FIELD _obj;

                public FieldTokenView(T_FIELD obj)
                {
                    _obj = obj;
                }

                /// <summary>
                /// Field 0 of case 158. This view wraps T_FIELD, which is a different case from
                /// T_FIELDS at 153.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 158, 0)]
                public string Item => _obj.item;
            }

            /// <summary>What the debugger shows of a T_FALSE token: its text.</summary>
            internal sealed class FalseTokenView
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal T_FALSE _obj;

                public FalseTokenView(T_FALSE obj)
                {
                    _obj = obj;
                }

                /// <summary>
                /// Field 0 of case 159. The payload is returned as the stored string and is not
                /// converted to bool.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 159, 0)]
                public string Item => _obj.item;
            }

            /// <summary>What the debugger shows of a T_EXTENDS token: its text.</summary>
            internal sealed class ExtendsTokenView
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal T_EXTENDS _obj;

                public ExtendsTokenView(T_EXTENDS obj)
                {
                    _obj = obj;
                }

                /// <summary>
                /// Field 0 of case 160.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 160, 0)]
                public string Item => _obj.item;
            }

            /// <summary>What the debugger shows of a T_EXIT token: its text.</summary>
            internal sealed class ExitTokenView
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal T_EXIT _obj;

                public ExitTokenView(T_EXIT obj)
                {
                    _obj = obj;
                }

                /// <summary>
                /// Field 0 of case 161, the T_EXIT payload.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 161, 0)]
                public string Item => _obj.item;
            }

            /// <summary>What the debugger shows of a T_EXIST token: its text.</summary>
            internal sealed class ExistTokenView
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal T_EXIST _obj;

                public ExistTokenView(T_EXIST obj)
                {
                    _obj = obj;
                }

                /// <summary>
                /// Field 0 of case 162, read from T_EXIST.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 162, 0)]
                public string Item => _obj.item;
            }

            /// <summary>What the debugger shows of a T_EVENT token: its text.</summary>
            internal sealed class EventTokenView
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal T_EVENT _obj;

                public EventTokenView(T_EVENT obj)
                {
                    _obj = obj;
                }

                /// <summary>
                /// Field 0 of case 163.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 163, 0)]
                public string Item => _obj.item;
            }

            /// <summary>What the debugger shows of a T_ENUMEXTENSION token: its text.</summary>
            internal sealed class EnumextensionTokenView
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal T_ENUMEXTENSION _obj;

                public EnumextensionTokenView(T_ENUMEXTENSION obj)
                {
                    _obj = obj;
                }

                /// <summary>
                /// Field 0 of case 164, the extension case. EnumTokenView covers plain T_ENUM at
                /// 165.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 164, 0)]
                public string Item => _obj.item;
            }

            /// <summary>What the debugger shows of a T_ENUM token: its text.</summary>
            internal sealed class EnumTokenView
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal T_ENUM _obj;

                public EnumTokenView(T_ENUM obj)
                {
                    _obj = obj;
                }

                /// <summary>
                /// Field 0 of case 165.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 165, 0)]
                public string Item => _obj.item;
            }

            /// <summary>What the debugger shows of a T_ENTITLEMENT token: its text.</summary>
            internal sealed class EntitlementTokenView
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal T_ENTITLEMENT _obj;

                public EntitlementTokenView(T_ENTITLEMENT obj)
                {
                    _obj = obj;
                }

                /// <summary>
                /// Field 0 of case 166, read from T_ENTITLEMENT.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 166, 0)]
                public string Item => _obj.item;
            }

            /// <summary>What the debugger shows of a T_END token: its text.</summary>
            internal sealed class EndTokenView
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal T_END _obj;

                public EndTokenView(T_END obj)
                {
                    _obj = obj;
                }

                /// <summary>
                /// Field 0 of case 167.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 167, 0)]
                public string Item => _obj.item;
            }

            /// <summary>What the debugger shows of a T_ELSE token: its text.</summary>
            internal sealed class ElseTokenView
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal T_ELSE _obj;

                public ElseTokenView(T_ELSE obj)
                {
                    _obj = obj;
                }

                /// <summary>
                /// Field 0 of case 168.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 168, 0)]
                public string Item => _obj.item;
            }

            /// <summary>What the debugger shows of a T_ELEMENTS token: its text.</summary>
            internal sealed class ElementsTokenView
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal T_ELEMENTS _obj;

                public ElementsTokenView(T_ELEMENTS obj)
                {
                    _obj = obj;
                }

                /// <summary>
                /// Field 0 of case 169, read from T_ELEMENTS.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 169, 0)]
                public string Item => _obj.item;
            }

            /// <summary>What the debugger shows of a T_DOWNTO token: its text.</summary>
            internal sealed class DowntoTokenView
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal T_DOWNTO _obj;

                public DowntoTokenView(T_DOWNTO obj)
                {
                    _obj = obj;
                }

                /// <summary>
                /// Field 0 of case 170, the highest number in the block that starts at 130 with
                /// T_MOD. T_DOTNET continues at 171.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 170, 0)]
                public string Item => _obj.item;
            }

            /// <summary>What the debugger shows of a T_BIGINT token: its text.</summary>
            internal sealed class BigIntDebugView
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal T_BIGINT _obj;

                public BigIntDebugView(T_BIGINT obj)
                {
                    _obj = obj;
                }

                /// <summary>
                /// Field 0 of case 213. It returns T_BIGINT's string, so the debugger shows the
                /// digits exactly as stored, with no numeric parsing that could overflow.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 213, 0)]
                public string Item => _obj.item;
            }

            /// <summary>What the debugger shows of a IntToken token: its text.</summary>
            internal sealed class IntDebugView
            {
                /// <summary>
                /// The wrapped IntToken. Its item is an int, unlike the string payloads the other
                /// views read.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal IntToken _obj;

                public IntDebugView(IntToken obj)
                {
                    _obj = obj;
                }

                /// <summary>
                /// Unlike every other view here, Item returns int, the IntToken payload for case
                /// 214, so the debugger shows a number rather than text.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 214, 0)]
                public int Item => _obj.item;
            }

            /// <summary>What the debugger shows of a T_REAL token: its text.</summary>
            internal sealed class RealDebugView
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal T_REAL _obj;

                public RealDebugView(T_REAL obj)
                {
                    _obj = obj;
                }

                /// <summary>
                /// Field 0 of case 215. T_REAL's text is shown as stored, without any conversion to
                /// a floating-point type.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 215, 0)]
                public string Item => _obj.item;
            }

            /// <summary>What the debugger shows of a T_MOD token: its text.</summary>
            internal sealed class ModTokenView
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal T_MOD _obj;

                public ModTokenView(T_MOD obj)
                {
                    _obj = obj;
                }

                /// <summary>
                /// Field 0 of case 130, the start of the block of cases that appear here only
                /// through their views. It runs up to T_DOWNTO at 170.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 130, 0)]
                public string Item => _obj.item;
            }

            /// <summary>What the debugger shows of a T_MIN token: its text.</summary>
            internal sealed class MinTokenView
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal T_MIN _obj;

                public MinTokenView(T_MIN obj)
                {
                    _obj = obj;
                }

                /// <summary>
                /// Field 0 of case 131.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 131, 0)]
                public string Item => _obj.item;
            }

            /// <summary>What the debugger shows of a T_MAX token: its text.</summary>
            internal sealed class MaxTokenView
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal T_MAX _obj;

                public MaxTokenView(T_MAX obj)
                {
                    _obj = obj;
                }

                /// <summary>
                /// Field 0 of case 132, read from T_MAX. MinTokenView at 131 is its separate
                /// neighbour.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 132, 0)]
                public string Item => _obj.item;
            }

            /// <summary>What the debugger shows of a T_LOOKUP token: its text.</summary>
            internal sealed class LookupTokenView
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal T_LOOKUP _obj;

                public LookupTokenView(T_LOOKUP obj)
                {
                    _obj = obj;
                }

                /// <summary>
                /// Field 0 of case 133.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 133, 0)]
                public string Item => _obj.item;
            }

            /// <summary>What the debugger shows of a T_LOCAL token: its text.</summary>
            internal sealed class LocalTokenView
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal T_LOCAL _obj;

                public LocalTokenView(T_LOCAL obj)
                {
                    _obj = obj;
                }

                /// <summary>
                /// Field 0 of case 134, the T_LOCAL payload.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 134, 0)]
                public string Item => _obj.item;
            }

            /// <summary>What the debugger shows of a T_LAYOUT token: its text.</summary>
            internal sealed class LayoutTokenView
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal T_LAYOUT _obj;

                public LayoutTokenView(T_LAYOUT obj)
                {
                    _obj = obj;
                }

                /// <summary>
                /// Field 0 of case 135.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 135, 0)]
                public string Item => _obj.item;
            }

            /// <summary>What the debugger shows of a T_LABELS token: its text.</summary>
            internal sealed class LabelsTokenView
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal T_LABELS _obj;

                public LabelsTokenView(T_LABELS obj)
                {
                    _obj = obj;
                }

                /// <summary>
                /// Field 0 of case 136, the plural LABELS case. LabelTokenView covers 137.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 136, 0)]
                public string Item => _obj.item;
            }

            /// <summary>What the debugger shows of a T_LABEL token: its text.</summary>
            internal sealed class LabelTokenView
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal T_LABEL _obj;

                public LabelTokenView(T_LABEL obj)
                {
                    _obj = obj;
                }

                /// <summary>
                /// Field 0 of case 137.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 137, 0)]
                public string Item => _obj.item;
            }

            /// <summary>What the debugger shows of a T_KEYS token: its text.</summary>
            internal sealed class KeysTokenView
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal T_KEYS _obj;

                public KeysTokenView(T_KEYS obj)
                {
                    _obj = obj;
                }

                /// <summary>
                /// Field 0 of case 138, T_KEYS. KeyTokenView covers the singular case at 139.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 138, 0)]
                public string Item => _obj.item;
            }

            /// <summary>What the debugger shows of a T_KEY token: its text.</summary>
            internal sealed class KeyTokenView
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal T_KEY _obj;

                public KeyTokenView(T_KEY obj)
                {
                    _obj = obj;
                }

                /// <summary>
                /// Field 0 of case 139.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 139, 0)]
                public string Item => _obj.item;
            }

            /// <summary>What the debugger shows of a IsToken token: its text.</summary>
            internal sealed class IsTokenView
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal IsToken _obj;

                public IsTokenView(IsToken obj)
                {
                    _obj = obj;
                }

                /// <summary>
                /// Field 0 of case 140. IsToken is another class without the T_ prefix.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 140, 0)]
                public string Item => _obj.item;
            }

            /// <summary>What the debugger shows of a T_INTERNAL token: its text.</summary>
            internal sealed class InternalTokenView
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal T_INTERNAL _obj;

                public InternalTokenView(T_INTERNAL obj)
                {
                    _obj = obj;
                }

                /// <summary>
                /// Field 0 of case 141.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 141, 0)]
                public string Item => _obj.item;
            }

            /// <summary>What the debugger shows of a T_INTERFACE token: its text.</summary>
            internal sealed class InterfaceTokenView
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal T_INTERFACE _obj;

                public InterfaceTokenView(T_INTERFACE obj)
                {
                    _obj = obj;
                }

                /// <summary>
                /// Field 0 of case 142, read from T_INTERFACE.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 142, 0)]
                public string Item => _obj.item;
            }

            /// <summary>What the debugger shows of a InToken token: its text.</summary>
            internal sealed class InTokenView
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal InToken _obj;

                public InTokenView(InToken obj)
                {
                    _obj = obj;
                }

                /// <summary>
                /// Field 0 of case 143, read from InToken.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 143, 0)]
                public string Item => _obj.item;
            }

            /// <summary>What the debugger shows of a T_IMPLEMENTS token: its text.</summary>
            internal sealed class ImplementsTokenView
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal T_IMPLEMENTS _obj;

                public ImplementsTokenView(T_IMPLEMENTS obj)
                {
                    _obj = obj;
                }

                /// <summary>
                /// Field 0 of case 144.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 144, 0)]
                public string Item => _obj.item;
            }

            /// <summary>What the debugger shows of a IfToken token: its text.</summary>
            internal sealed class IfTokenView
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal IfToken _obj;

                public IfTokenView(IfToken obj)
                {
                    _obj = obj;
                }

                /// <summary>
                /// Field 0 of case 145, read from IfToken.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 145, 0)]
                public string Item => _obj.item;
            }

            /// <summary>What the debugger shows of a T_GROUP token: its text.</summary>
            internal sealed class GroupTokenView
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal T_GROUP _obj;

                public GroupTokenView(T_GROUP obj)
                {
                    _obj = obj;
                }

                /// <summary>
                /// Field 0 of case 146.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 146, 0)]
                public string Item => _obj.item;
            }

            /// <summary>What the debugger shows of a T_GRID token: its text.</summary>
            internal sealed class GridTokenView
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal T_GRID _obj;

                public GridTokenView(T_GRID obj)
                {
                    _obj = obj;
                }

                /// <summary>
                /// Field 0 of case 147, the T_GRID payload.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 147, 0)]
                public string Item => _obj.item;
            }

            /// <summary>What the debugger shows of a T_FOREACH token: its text.</summary>
            internal sealed class ForeachTokenView
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal T_FOREACH _obj;

                public ForeachTokenView(T_FOREACH obj)
                {
                    _obj = obj;
                }

                /// <summary>
                /// Field 0 of case 148. T_FOREACH is separate from ForToken at 149.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 148, 0)]
                public string Item => _obj.item;
            }

            /// <summary>What the debugger shows of a ForToken token: its text.</summary>
            internal sealed class ForTokenView
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal ForToken _obj;

                public ForTokenView(ForToken obj)
                {
                    _obj = obj;
                }

                /// <summary>
                /// Field 0 of case 149, read from ForToken.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 149, 0)]
                public string Item => _obj.item;
            }

            /// <summary>What the debugger shows of a T_PROPERTYTYPE_INT32LITERAL token: its text.</summary>
            internal sealed class Int32LiteralCase
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal T_PROPERTYTYPE_INT32LITERAL _obj;

                public Int32LiteralCase(T_PROPERTYTYPE_INT32LITERAL obj)
                {
                    _obj = obj;
                }

                /// <summary>
                /// Field 0 of case 51. The payload stays a string and is never converted to Int32
                /// here. TOKEN_T_PROPERTYTYPE_INT32LITERAL in tokenId uses the same number.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 51, 0)]
                public string Item => _obj.item;
            }

            /// <summary>What the debugger shows of a T_PROPERTYTYPE_IMAGE token: its text.</summary>
            internal sealed class ImageCase
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal T_PROPERTYTYPE_IMAGE _obj;

                public ImageCase(T_PROPERTYTYPE_IMAGE obj)
                {
                    _obj = obj;
                }

                /// <summary>
                /// Field 0 of case 52, matching TOKEN_T_PROPERTYTYPE_IMAGE at 52.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 52, 0)]
                public string Item => _obj.item;
            }

            /// <summary>What the debugger shows of a T_PROPERTYTYPE_FILTERS token: its text.</summary>
            internal sealed class FiltersCase
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal T_PROPERTYTYPE_FILTERS _obj;

                public FiltersCase(T_PROPERTYTYPE_FILTERS obj)
                {
                    _obj = obj;
                }

                /// <summary>
                /// Field 0 of case 53, the same number as TOKEN_T_PROPERTYTYPE_FILTERS.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 53, 0)]
                public string Item => _obj.item;
            }

            /// <summary>What the debugger shows of a T_PROPERTYTYPE_ENUMLITERAL token: its text.</summary>
            internal sealed class EnumLiteralCase
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal T_PROPERTYTYPE_ENUMLITERAL _obj;

                public EnumLiteralCase(T_PROPERTYTYPE_ENUMLITERAL obj)
                {
                    _obj = obj;
                }

                /// <summary>
                /// Field 0 of case 54, distinct from the literal-or-enum-literal case at 45.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 54, 0)]
                public string Item => _obj.item;
            }

            /// <summary>What the debugger shows of a T_PROPERTYTYPE_DECIMALPLACES token: its text.</summary>
            internal sealed class DecimalPlacesCase
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal T_PROPERTYTYPE_DECIMALPLACES _obj;

                public DecimalPlacesCase(T_PROPERTYTYPE_DECIMALPLACES obj)
                {
                    _obj = obj;
                }

                /// <summary>
                /// Field 0 of case 55. The text is shown as stored and not parsed as a number.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 55, 0)]
                public string Item => _obj.item;
            }

            /// <summary>What the debugger shows of a T_PROPERTYTYPE_DATAITEMLINK token: its text.</summary>
            internal sealed class DataItemLinkCase
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal T_PROPERTYTYPE_DATAITEMLINK _obj;

                public DataItemLinkCase(T_PROPERTYTYPE_DATAITEMLINK obj)
                {
                    _obj = obj;
                }

                /// <summary>
                /// Field 0 of case 56, in step with TOKEN_T_PROPERTYTYPE_DATAITEMLINK at 56.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 56, 0)]
                public string Item => _obj.item;
            }

            /// <summary>What the debugger shows of a T_PROPERTYTYPE_COMMASEPARATEDSTRINGS token: its text.</summary>
            internal sealed class CommaSeparatedStringsCase
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal T_PROPERTYTYPE_COMMASEPARATEDSTRINGS _obj;

                public CommaSeparatedStringsCase(T_PROPERTYTYPE_COMMASEPARATEDSTRINGS obj)
                {
                    _obj = obj;
                }

                /// <summary>
                /// Field 0 of case 57. The comma-separated text is shown as one string, not split.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 57, 0)]
                public string Item => _obj.item;
            }

            /// <summary>What the debugger shows of a T_PROPERTYTYPE_COMMASEPARATEDREFERENCES token: its text.</summary>
            internal sealed class CommaSeparatedReferencesCase
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal T_PROPERTYTYPE_COMMASEPARATEDREFERENCES _obj;

                public CommaSeparatedReferencesCase(T_PROPERTYTYPE_COMMASEPARATEDREFERENCES obj)
                {
                    _obj = obj;
                }

                /// <summary>
                /// Field 0 of case 58.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 58, 0)]
                public string Item => _obj.item;
            }

            /// <summary>What the debugger shows of a T_PROPERTYTYPE_COMMASEPARATEDIDENTIFIERORLITERAL token: its text.</summary>
            internal sealed class CommaSeparatedIdentifierOrLiteralCase
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal T_PROPERTYTYPE_COMMASEPARATEDIDENTIFIERORLITERAL _obj;

                public CommaSeparatedIdentifierOrLiteralCase(T_PROPERTYTYPE_COMMASEPARATEDIDENTIFIERORLITERAL obj)
                {
                    _obj = obj;
                }

                /// <summary>
                /// Field 0 of case 59.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 59, 0)]
                public string Item => _obj.item;
            }

            /// <summary>What the debugger shows of a T_PROPERTYTYPE_COMMASEPARATEDIDENTIFIEREQUALSSTRINGLIST token: its text.</summary>
            internal sealed class CommaSeparatedIdentifierEqualsStringListCase
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal T_PROPERTYTYPE_COMMASEPARATEDIDENTIFIEREQUALSSTRINGLIST _obj;

                public CommaSeparatedIdentifierEqualsStringListCase(T_PROPERTYTYPE_COMMASEPARATEDIDENTIFIEREQUALSSTRINGLIST obj)
                {
                    _obj = obj;
                }

                /// <summary>
                /// Field 0 of case 60.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 60, 0)]
                public string Item => _obj.item;
            }

            /// <summary>What the debugger shows of a T_PROPERTYTYPE_COMMASEPARATEDFIELDS token: its text.</summary>
            internal sealed class CommaSeparatedFieldsCase
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal T_PROPERTYTYPE_COMMASEPARATEDFIELDS _obj;

                public CommaSeparatedFieldsCase(T_PROPERTYTYPE_COMMASEPARATEDFIELDS obj)
                {
                    _obj = obj;
                }

                /// <summary>
                /// Field 0 of case 61.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 61, 0)]
                public string Item => _obj.item;
            }

            /// <summary>What the debugger shows of a T_PROPERTYTYPE_COMMASEPARATEDENUMLITERALS token: its text.</summary>
            internal sealed class CommaSeparatedEnumLiteralsCase
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal T_PROPERTYTYPE_COMMASEPARATEDENUMLITERALS _obj;

                public CommaSeparatedEnumLiteralsCase(T_PROPERTYTYPE_COMMASEPARATEDENUMLITERALS obj)
                {
                    _obj = obj;
                }

                /// <summary>
                /// Field 0 of case 62.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 62, 0)]
                public string Item => _obj.item;
            }

            /// <summary>What the debugger shows of a T_PROPERTYTYPE_CLIENTSIDEBOOLEANEXPRESSION token: its text.</summary>
            internal sealed class ClientSideBooleanExpressionCase
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal T_PROPERTYTYPE_CLIENTSIDEBOOLEANEXPRESSION _obj;

                public ClientSideBooleanExpressionCase(T_PROPERTYTYPE_CLIENTSIDEBOOLEANEXPRESSION obj)
                {
                    _obj = obj;
                }

                /// <summary>
                /// Field 0 of case 63. The expression text is returned as stored, without
                /// evaluation.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 63, 0)]
                public string Item => _obj.item;
            }

            /// <summary>What the debugger shows of a T_PROPERTYTYPE_CALCFORMULA token: its text.</summary>
            internal sealed class CalcFormulaCase
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal T_PROPERTYTYPE_CALCFORMULA _obj;

                public CalcFormulaCase(T_PROPERTYTYPE_CALCFORMULA obj)
                {
                    _obj = obj;
                }

                /// <summary>
                /// Field 0 of case 64.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 64, 0)]
                public string Item => _obj.item;
            }

            /// <summary>What the debugger shows of a T_PROPERTYTYPE_BOOLEAN token: its text.</summary>
            internal sealed class BooleanCase
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal T_PROPERTYTYPE_BOOLEAN _obj;

                public BooleanCase(T_PROPERTYTYPE_BOOLEAN obj)
                {
                    _obj = obj;
                }

                /// <summary>
                /// Field 0 of case 65. The value is a string here, not a bool.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 65, 0)]
                public string Item => _obj.item;
            }

            /// <summary>What the debugger shows of a T_XOR token: its text.</summary>
            internal sealed class XorCase
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal T_XOR _obj;

                public XorCase(T_XOR obj)
                {
                    _obj = obj;
                }

                /// <summary>
                /// Field 0 of case 66, which lines up with tokenId's TOKEN_T_XOR, also 66.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 66, 0)]
                public string Item => _obj.item;
            }
        }

        public sealed partial class tokenId
        {
            /// <summary>
            /// The case number this tokenId was built with, readonly and hidden from the debugger.
            /// Where both unions appear here the numbers agree: TOKEN_T_PROPERTYTYPE_INT32LITERAL
            /// is 51, like the T_PROPERTYTYPE_INT32LITERAL view, and TOKEN_T_XOR is 66, like T_XOR.
            /// Keep them in step when adding cases.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly int _tag;

            /// <summary>
            /// tokenId case 49, returned from its stored instance. Like every tokenId case shown,
            /// it has no payload.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 49)]
            public static tokenId TOKEN_T_PROPERTYTYPE_INTERFACEIMPLEMENTATIONS => _unique_TOKEN_T_PROPERTYTYPE_INTERFACEIMPLEMENTATIONS;

            /// <summary>
            /// True when Tag is 49.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsTOKEN_T_PROPERTYTYPE_INTERFACEIMPLEMENTATIONS => Tag == 49;

            /// <summary>
            /// tokenId case 50, returned from _unique_TOKEN_T_PROPERTYTYPE_INTEGEREXPRESSION.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 50)]
            public static tokenId TOKEN_T_PROPERTYTYPE_INTEGEREXPRESSION => _unique_TOKEN_T_PROPERTYTYPE_INTEGEREXPRESSION;

            /// <summary>
            /// True when Tag is 50.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsTOKEN_T_PROPERTYTYPE_INTEGEREXPRESSION => Tag == 50;

            /// <summary>
            /// tokenId case 51, the same number as the token case that Int32LiteralCase wraps.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 51)]
            public static tokenId TOKEN_T_PROPERTYTYPE_INT32LITERAL => _unique_TOKEN_T_PROPERTYTYPE_INT32LITERAL;

            /// <summary>
            /// True when Tag is 51.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsTOKEN_T_PROPERTYTYPE_INT32LITERAL => Tag == 51;

            /// <summary>
            /// tokenId case 52, matching the image token case.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 52)]
            public static tokenId TOKEN_T_PROPERTYTYPE_IMAGE => _unique_TOKEN_T_PROPERTYTYPE_IMAGE;

            /// <summary>
            /// True when Tag is 52.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsTOKEN_T_PROPERTYTYPE_IMAGE => Tag == 52;

            /// <summary>
            /// tokenId case 53.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 53)]
            public static tokenId TOKEN_T_PROPERTYTYPE_FILTERS => _unique_TOKEN_T_PROPERTYTYPE_FILTERS;

            /// <summary>
            /// True when Tag is 53.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsTOKEN_T_PROPERTYTYPE_FILTERS => Tag == 53;

            /// <summary>
            /// tokenId case 54, matching the enum-literal token case.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 54)]
            public static tokenId TOKEN_T_PROPERTYTYPE_ENUMLITERAL => _unique_TOKEN_T_PROPERTYTYPE_ENUMLITERAL;

            /// <summary>
            /// True when Tag is 54.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsTOKEN_T_PROPERTYTYPE_ENUMLITERAL => Tag == 54;

            /// <summary>
            /// tokenId case 55.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 55)]
            public static tokenId TOKEN_T_PROPERTYTYPE_DECIMALPLACES => _unique_TOKEN_T_PROPERTYTYPE_DECIMALPLACES;

            /// <summary>
            /// True when Tag is 55.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsTOKEN_T_PROPERTYTYPE_DECIMALPLACES => Tag == 55;

            /// <summary>
            /// tokenId case 56.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 56)]
            public static tokenId TOKEN_T_PROPERTYTYPE_DATAITEMLINK => _unique_TOKEN_T_PROPERTYTYPE_DATAITEMLINK;

            /// <summary>
            /// True when Tag is 56.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsTOKEN_T_PROPERTYTYPE_DATAITEMLINK => Tag == 56;

            /// <summary>
            /// tokenId case 57, the comma-separated strings kind.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 57)]
            public static tokenId TOKEN_T_PROPERTYTYPE_COMMASEPARATEDSTRINGS => _unique_TOKEN_T_PROPERTYTYPE_COMMASEPARATEDSTRINGS;

            /// <summary>
            /// True when Tag is 57.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsTOKEN_T_PROPERTYTYPE_COMMASEPARATEDSTRINGS => Tag == 57;

            /// <summary>
            /// tokenId case 58.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 58)]
            public static tokenId TOKEN_T_PROPERTYTYPE_COMMASEPARATEDREFERENCES => _unique_TOKEN_T_PROPERTYTYPE_COMMASEPARATEDREFERENCES;

            /// <summary>
            /// True when Tag is 58.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsTOKEN_T_PROPERTYTYPE_COMMASEPARATEDREFERENCES => Tag == 58;

            /// <summary>
            /// tokenId case 59.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 59)]
            public static tokenId TOKEN_T_PROPERTYTYPE_COMMASEPARATEDIDENTIFIERORLITERAL => _unique_TOKEN_T_PROPERTYTYPE_COMMASEPARATEDIDENTIFIERORLITERAL;

            /// <summary>
            /// True when Tag is 59.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsTOKEN_T_PROPERTYTYPE_COMMASEPARATEDIDENTIFIERORLITERAL => Tag == 59;

            /// <summary>
            /// tokenId case 60.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 60)]
            public static tokenId TOKEN_T_PROPERTYTYPE_COMMASEPARATEDIDENTIFIEREQUALSSTRINGLIST => _unique_TOKEN_T_PROPERTYTYPE_COMMASEPARATEDIDENTIFIEREQUALSSTRINGLIST;

            /// <summary>
            /// True when Tag is 60.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsTOKEN_T_PROPERTYTYPE_COMMASEPARATEDIDENTIFIEREQUALSSTRINGLIST => Tag == 60;

            /// <summary>
            /// tokenId case 61.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 61)]
            public static tokenId TOKEN_T_PROPERTYTYPE_COMMASEPARATEDFIELDS => _unique_TOKEN_T_PROPERTYTYPE_COMMASEPARATEDFIELDS;

            /// <summary>
            /// True when Tag is 61.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsTOKEN_T_PROPERTYTYPE_COMMASEPARATEDFIELDS => Tag == 61;

            /// <summary>
            /// tokenId case 62.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 62)]
            public static tokenId TOKEN_T_PROPERTYTYPE_COMMASEPARATEDENUMLITERALS => _unique_TOKEN_T_PROPERTYTYPE_COMMASEPARATEDENUMLITERALS;

            /// <summary>
            /// True when Tag is 62.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsTOKEN_T_PROPERTYTYPE_COMMASEPARATEDENUMLITERALS => Tag == 62;

            /// <summary>
            /// tokenId case 63.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 63)]
            public static tokenId TOKEN_T_PROPERTYTYPE_CLIENTSIDEBOOLEANEXPRESSION => _unique_TOKEN_T_PROPERTYTYPE_CLIENTSIDEBOOLEANEXPRESSION;

            /// <summary>
            /// True when Tag is 63.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsTOKEN_T_PROPERTYTYPE_CLIENTSIDEBOOLEANEXPRESSION => Tag == 63;

            /// <summary>
            /// tokenId case 64.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 64)]
            public static tokenId TOKEN_T_PROPERTYTYPE_CALCFORMULA => _unique_TOKEN_T_PROPERTYTYPE_CALCFORMULA;

            /// <summary>
            /// True when Tag is 64.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsTOKEN_T_PROPERTYTYPE_CALCFORMULA => Tag == 64;

            /// <summary>
            /// tokenId case 65, matching BooleanCase's field mapping at 65.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 65)]
            public static tokenId TOKEN_T_PROPERTYTYPE_BOOLEAN => _unique_TOKEN_T_PROPERTYTYPE_BOOLEAN;

            /// <summary>
            /// True when Tag is 65.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsTOKEN_T_PROPERTYTYPE_BOOLEAN => Tag == 65;

            /// <summary>
            /// tokenId case 66, the same number as the T_XOR token case.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 66)]
            public static tokenId TOKEN_T_XOR => _unique_TOKEN_T_XOR;

            /// <summary>
            /// True when Tag is 66.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsTOKEN_T_XOR => Tag == 66;

            /// <summary>
            /// tokenId case 67, returned from _unique_TOKEN_T_XMLPORT.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 67)]
            public static tokenId TOKEN_T_XMLPORT => _unique_TOKEN_T_XMLPORT;

            /// <summary>
            /// True when Tag is 67.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsTOKEN_T_XMLPORT => Tag == 67;

            /// <summary>
            /// tokenId case 68.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 68)]
            public static tokenId TOKEN_T_WITH => _unique_TOKEN_T_WITH;

            /// <summary>
            /// True when Tag is 68.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsTOKEN_T_WITH => Tag == 68;

            /// <summary>
            /// tokenId case 69. It is separate from TOKEN_T_WHERE at 70.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 69)]
            public static tokenId TOKEN_T_WHILE => _unique_TOKEN_T_WHILE;

            /// <summary>
            /// True when Tag is 69.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsTOKEN_T_WHILE => Tag == 69;

            /// <summary>
            /// tokenId case 70.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 70)]
            public static tokenId TOKEN_T_WHERE => _unique_TOKEN_T_WHERE;

            /// <summary>
            /// True when Tag is 70.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsTOKEN_T_WHERE => Tag == 70;

            /// <summary>
            /// tokenId case 71, the plural form. TOKEN_T_VIEW at 72 is a separate case.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 71)]
            public static tokenId TOKEN_T_VIEWS => _unique_TOKEN_T_VIEWS;

            /// <summary>
            /// True when Tag is 71.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsTOKEN_T_VIEWS => Tag == 71;

            /// <summary>
            /// tokenId case 72, the highest tokenId number here.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 72)]
            public static tokenId TOKEN_T_VIEW => _unique_TOKEN_T_VIEW;
        }

        public sealed partial class nonTerminalId
        {
            /// <summary>
            /// The constructor is internal and stores the case number, so code outside the assembly
            /// gets nonTerminalId values only from the static properties below. Those return stored
            /// instances numbered 0 to 100 here. Nothing checks the range, so any int passed in is
            /// accepted.
            /// </summary>
            internal nonTerminalId(int _tag)
            {
                // The only assignment, so an instance's number is whatever its creator passed.
                this._tag = _tag;
            }

            /// <summary>
            /// Case 0, the lowest nonterminal number, returned from its stored instance.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
            public static nonTerminalId NONTERM__startstart => _unique_NONTERM__startstart;

            /// <summary>
            /// True when Tag is 0.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsNONTERM__startstart => Tag == 0;

            /// <summary>
            /// Case 1, returned from _unique_NONTERM_CompilationUnit.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
            public static nonTerminalId NONTERM_CompilationUnit => _unique_NONTERM_CompilationUnit;

            /// <summary>
            /// True when Tag is 1.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsNONTERM_CompilationUnit => Tag == 1;

            /// <summary>
            /// Case 2.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
            public static nonTerminalId NONTERM_NamespaceDeclaration => _unique_NONTERM_NamespaceDeclaration;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsNONTERM_NamespaceDeclaration => Tag == 2;

            /// <summary>
            /// Case 3, the singular directive. The plural UsingDirectives is case 4.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
            public static nonTerminalId NONTERM_UsingDirective => _unique_NONTERM_UsingDirective;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsNONTERM_UsingDirective => Tag == 3;

            /// <summary>
            /// Case 4.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
            public static nonTerminalId NONTERM_UsingDirectives => _unique_NONTERM_UsingDirectives;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsNONTERM_UsingDirectives => Tag == 4;

            /// <summary>
            /// Case 5.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 5)]
            public static nonTerminalId NONTERM_AlObjects => _unique_NONTERM_AlObjects;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsNONTERM_AlObjects => Tag == 5;

            /// <summary>
            /// Case 6, the first header case. The headers run through DotNetHeader at 27.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 6)]
            public static nonTerminalId NONTERM_TableHeader => _unique_NONTERM_TableHeader;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsNONTERM_TableHeader => Tag == 6;

            /// <summary>
            /// Case 7.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 7)]
            public static nonTerminalId NONTERM_TableExtensionHeader => _unique_NONTERM_TableExtensionHeader;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsNONTERM_TableExtensionHeader => Tag == 7;

            /// <summary>
            /// Case 8.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 8)]
            public static nonTerminalId NONTERM_CodeunitHeader => _unique_NONTERM_CodeunitHeader;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsNONTERM_CodeunitHeader => Tag == 8;

            /// <summary>
            /// Case 9.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 9)]
            public static nonTerminalId NONTERM_InterfaceHeader => _unique_NONTERM_InterfaceHeader;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsNONTERM_InterfaceHeader => Tag == 9;

            /// <summary>
            /// Case 10. It falls among the headers but is numbered separately from them.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 10)]
            public static nonTerminalId NONTERM_ImplementsOpt => _unique_NONTERM_ImplementsOpt;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsNONTERM_ImplementsOpt => Tag == 10;

            /// <summary>
            /// Case 11.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 11)]
            public static nonTerminalId NONTERM_ExtendsInterfacesOpt => _unique_NONTERM_ExtendsInterfacesOpt;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsNONTERM_ExtendsInterfacesOpt => Tag == 11;

            /// <summary>
            /// Case 12, the page header, separate from the extension (13) and customization (14)
            /// headers.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 12)]
            public static nonTerminalId NONTERM_PageHeader => _unique_NONTERM_PageHeader;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsNONTERM_PageHeader => Tag == 12;

            /// <summary>
            /// Case 13.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 13)]
            public static nonTerminalId NONTERM_PageExtensionHeader => _unique_NONTERM_PageExtensionHeader;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsNONTERM_PageExtensionHeader => Tag == 13;

            /// <summary>
            /// Case 14.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 14)]
            public static nonTerminalId NONTERM_PageCustomizationHeader => _unique_NONTERM_PageCustomizationHeader;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsNONTERM_PageCustomizationHeader => Tag == 14;

            /// <summary>
            /// Case 15.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 15)]
            public static nonTerminalId NONTERM_ReportHeader => _unique_NONTERM_ReportHeader;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsNONTERM_ReportHeader => Tag == 15;

            /// <summary>
            /// Case 16.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 16)]
            public static nonTerminalId NONTERM_ReportExtensionHeader => _unique_NONTERM_ReportExtensionHeader;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsNONTERM_ReportExtensionHeader => Tag == 16;

            /// <summary>
            /// Case 17.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 17)]
            public static nonTerminalId NONTERM_QueryHeader => _unique_NONTERM_QueryHeader;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsNONTERM_QueryHeader => Tag == 17;

            /// <summary>
            /// Case 18.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 18)]
            public static nonTerminalId NONTERM_XmlPortHeader => _unique_NONTERM_XmlPortHeader;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsNONTERM_XmlPortHeader => Tag == 18;

            /// <summary>
            /// Case 19, paired by name with EnumExtensionHeader at 20.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 19)]
            public static nonTerminalId NONTERM_EnumHeader => _unique_NONTERM_EnumHeader;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsNONTERM_EnumHeader => Tag == 19;

            /// <summary>
            /// Case 20.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 20)]
            public static nonTerminalId NONTERM_EnumExtensionHeader => _unique_NONTERM_EnumExtensionHeader;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsNONTERM_EnumExtensionHeader => Tag == 20;

            /// <summary>
            /// Case 21.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 21)]
            public static nonTerminalId NONTERM_ProfileHeader => _unique_NONTERM_ProfileHeader;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsNONTERM_ProfileHeader => Tag == 21;

            /// <summary>
            /// Case 22.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 22)]
            public static nonTerminalId NONTERM_ProfileExtensionHeader => _unique_NONTERM_ProfileExtensionHeader;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsNONTERM_ProfileExtensionHeader => Tag == 22;

            /// <summary>
            /// Case 23.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 23)]
            public static nonTerminalId NONTERM_PermissionSetHeader => _unique_NONTERM_PermissionSetHeader;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsNONTERM_PermissionSetHeader => Tag == 23;

            /// <summary>
            /// Case 24.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 24)]
            public static nonTerminalId NONTERM_PermissionSetExtensionHeader => _unique_NONTERM_PermissionSetExtensionHeader;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsNONTERM_PermissionSetExtensionHeader => Tag == 24;

            /// <summary>
            /// Case 25.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 25)]
            public static nonTerminalId NONTERM_EntitlementHeader => _unique_NONTERM_EntitlementHeader;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsNONTERM_EntitlementHeader => Tag == 25;

            /// <summary>
            /// Case 26.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 26)]
            public static nonTerminalId NONTERM_ControlAddInHeader => _unique_NONTERM_ControlAddInHeader;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsNONTERM_ControlAddInHeader => Tag == 26;

            /// <summary>
            /// Case 27, the last header case.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 27)]
            public static nonTerminalId NONTERM_DotNetHeader => _unique_NONTERM_DotNetHeader;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsNONTERM_DotNetHeader => Tag == 27;

            /// <summary>
            /// Case 28, singular, distinct from AlObjects at 5.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 28)]
            public static nonTerminalId NONTERM_AlObject => _unique_NONTERM_AlObject;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsNONTERM_AlObject => Tag == 28;

            /// <summary>
            /// Case 29.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 29)]
            public static nonTerminalId NONTERM_ObjectReference => _unique_NONTERM_ObjectReference;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsNONTERM_ObjectReference => Tag == 29;

            /// <summary>
            /// Case 30. FieldsSeq at 31 and Field at 32 are separate cases.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 30)]
            public static nonTerminalId NONTERM_Fields => _unique_NONTERM_Fields;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsNONTERM_Fields => Tag == 30;

            /// <summary>
            /// Case 31.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 31)]
            public static nonTerminalId NONTERM_FieldsSeq => _unique_NONTERM_FieldsSeq;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsNONTERM_FieldsSeq => Tag == 31;

            /// <summary>
            /// Case 32.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 32)]
            public static nonTerminalId NONTERM_Field => _unique_NONTERM_Field;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsNONTERM_Field => Tag == 32;

            /// <summary>
            /// Case 33.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 33)]
            public static nonTerminalId NONTERM_KeysOpt => _unique_NONTERM_KeysOpt;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsNONTERM_KeysOpt => Tag == 33;

            /// <summary>
            /// Case 34.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 34)]
            public static nonTerminalId NONTERM_KeySeq => _unique_NONTERM_KeySeq;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsNONTERM_KeySeq => Tag == 34;

            /// <summary>
            /// Case 35.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 35)]
            public static nonTerminalId NONTERM_Key => _unique_NONTERM_Key;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsNONTERM_Key => Tag == 35;

            /// <summary>
            /// Case 36.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 36)]
            public static nonTerminalId NONTERM_AnyIdentifierCommaList => _unique_NONTERM_AnyIdentifierCommaList;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsNONTERM_AnyIdentifierCommaList => Tag == 36;

            /// <summary>
            /// Case 37.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 37)]
            public static nonTerminalId NONTERM_FieldGroupsOpt => _unique_NONTERM_FieldGroupsOpt;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsNONTERM_FieldGroupsOpt => Tag == 37;

            /// <summary>
            /// Case 38.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 38)]
            public static nonTerminalId NONTERM_FieldGroups => _unique_NONTERM_FieldGroups;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsNONTERM_FieldGroups => Tag == 38;

            /// <summary>
            /// Case 39.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 39)]
            public static nonTerminalId NONTERM_FieldGroupSeq => _unique_NONTERM_FieldGroupSeq;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsNONTERM_FieldGroupSeq => Tag == 39;

            /// <summary>
            /// Case 40.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 40)]
            public static nonTerminalId NONTERM_FieldGroup => _unique_NONTERM_FieldGroup;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsNONTERM_FieldGroup => Tag == 40;

            /// <summary>
            /// Case 41.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 41)]
            public static nonTerminalId NONTERM_OptFieldGroupId => _unique_NONTERM_OptFieldGroupId;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsNONTERM_OptFieldGroupId => Tag == 41;

            /// <summary>
            /// Case 42, the first body case. The bodies run through DotNetBody at 67.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 42)]
            public static nonTerminalId NONTERM_CodeunitBody => _unique_NONTERM_CodeunitBody;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsNONTERM_CodeunitBody => Tag == 42;

            /// <summary>
            /// Case 43.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 43)]
            public static nonTerminalId NONTERM_InterfaceBody => _unique_NONTERM_InterfaceBody;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsNONTERM_InterfaceBody => Tag == 43;

            /// <summary>
            /// Case 44.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 44)]
            public static nonTerminalId NONTERM_TableBody => _unique_NONTERM_TableBody;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsNONTERM_TableBody => Tag == 44;

            /// <summary>
            /// Case 45.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 45)]
            public static nonTerminalId NONTERM_PageBody => _unique_NONTERM_PageBody;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsNONTERM_PageBody => Tag == 45;

            /// <summary>
            /// Case 46.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 46)]
            public static nonTerminalId NONTERM_PageExtensionBody => _unique_NONTERM_PageExtensionBody;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsNONTERM_PageExtensionBody => Tag == 46;

            /// <summary>
            /// Case 47.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 47)]
            public static nonTerminalId NONTERM_PageCustomizationBody => _unique_NONTERM_PageCustomizationBody;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsNONTERM_PageCustomizationBody => Tag == 47;

            /// <summary>
            /// Case 48.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 48)]
            public static nonTerminalId NONTERM_ReportBody => _unique_NONTERM_ReportBody;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsNONTERM_ReportBody => Tag == 48;

            /// <summary>
            /// Case 49.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 49)]
            public static nonTerminalId NONTERM_ReportExtensionBody => _unique_NONTERM_ReportExtensionBody;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsNONTERM_ReportExtensionBody => Tag == 49;

            /// <summary>
            /// Case 50.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 50)]
            public static nonTerminalId NONTERM_QueryBody => _unique_NONTERM_QueryBody;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsNONTERM_QueryBody => Tag == 50;

            /// <summary>
            /// Case 51.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 51)]
            public static nonTerminalId NONTERM_QueryElements => _unique_NONTERM_QueryElements;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsNONTERM_QueryElements => Tag == 51;

            /// <summary>
            /// Case 52. AbstractQueryElement at 53 is a separate case.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 52)]
            public static nonTerminalId NONTERM_QueryElement => _unique_NONTERM_QueryElement;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsNONTERM_QueryElement => Tag == 52;

            /// <summary>
            /// Case 53.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 53)]
            public static nonTerminalId NONTERM_AbstractQueryElement => _unique_NONTERM_AbstractQueryElement;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsNONTERM_AbstractQueryElement => Tag == 53;

            /// <summary>
            /// Case 54.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 54)]
            public static nonTerminalId NONTERM_XmlPortBody => _unique_NONTERM_XmlPortBody;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsNONTERM_XmlPortBody => Tag == 54;

            /// <summary>
            /// Case 55.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 55)]
            public static nonTerminalId NONTERM_XmlPortSchemaOpt => _unique_NONTERM_XmlPortSchemaOpt;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsNONTERM_XmlPortSchemaOpt => Tag == 55;

            /// <summary>
            /// Case 56.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 56)]
            public static nonTerminalId NONTERM_XmlPortNode => _unique_NONTERM_XmlPortNode;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsNONTERM_XmlPortNode => Tag == 56;

            /// <summary>
            /// Case 57.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 57)]
            public static nonTerminalId NONTERM_AbstractXmlPortNode => _unique_NONTERM_AbstractXmlPortNode;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsNONTERM_AbstractXmlPortNode => Tag == 57;

            /// <summary>
            /// Case 58.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 58)]
            public static nonTerminalId NONTERM_EnumBody => _unique_NONTERM_EnumBody;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsNONTERM_EnumBody => Tag == 58;

            /// <summary>
            /// Case 59.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 59)]
            public static nonTerminalId NONTERM_EnumValueSeq => _unique_NONTERM_EnumValueSeq;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsNONTERM_EnumValueSeq => Tag == 59;

            /// <summary>
            /// Case 60.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 60)]
            public static nonTerminalId NONTERM_EnumValue => _unique_NONTERM_EnumValue;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsNONTERM_EnumValue => Tag == 60;

            /// <summary>
            /// Case 61.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 61)]
            public static nonTerminalId NONTERM_ProfileBody => _unique_NONTERM_ProfileBody;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsNONTERM_ProfileBody => Tag == 61;

            /// <summary>
            /// Case 62.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 62)]
            public static nonTerminalId NONTERM_ProfileExtensionBody => _unique_NONTERM_ProfileExtensionBody;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsNONTERM_ProfileExtensionBody => Tag == 62;

            /// <summary>
            /// Case 63.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 63)]
            public static nonTerminalId NONTERM_PermissionSetBody => _unique_NONTERM_PermissionSetBody;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsNONTERM_PermissionSetBody => Tag == 63;

            /// <summary>
            /// Case 64.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 64)]
            public static nonTerminalId NONTERM_PermissionSetExtensionBody => _unique_NONTERM_PermissionSetExtensionBody;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsNONTERM_PermissionSetExtensionBody => Tag == 64;

            /// <summary>
            /// Case 65.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 65)]
            public static nonTerminalId NONTERM_EntitlementBody => _unique_NONTERM_EntitlementBody;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsNONTERM_EntitlementBody => Tag == 65;

            /// <summary>
            /// Case 66.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 66)]
            public static nonTerminalId NONTERM_ControlAddInBody => _unique_NONTERM_ControlAddInBody;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsNONTERM_ControlAddInBody => Tag == 66;

            /// <summary>
            /// Case 67, the last body case.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 67)]
            public static nonTerminalId NONTERM_DotNetBody => _unique_NONTERM_DotNetBody;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsNONTERM_DotNetBody => Tag == 67;

            /// <summary>
            /// Case 68.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 68)]
            public static nonTerminalId NONTERM_DotNetAssemblySeq => _unique_NONTERM_DotNetAssemblySeq;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsNONTERM_DotNetAssemblySeq => Tag == 68;

            /// <summary>
            /// Case 69.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 69)]
            public static nonTerminalId NONTERM_DotNetAssembly => _unique_NONTERM_DotNetAssembly;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsNONTERM_DotNetAssembly => Tag == 69;

            /// <summary>
            /// Case 70.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 70)]
            public static nonTerminalId NONTERM_DotNetTypeDeclarationSeq => _unique_NONTERM_DotNetTypeDeclarationSeq;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsNONTERM_DotNetTypeDeclarationSeq => Tag == 70;

            /// <summary>
            /// Case 71.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 71)]
            public static nonTerminalId NONTERM_DotNetTypeDeclaration => _unique_NONTERM_DotNetTypeDeclaration;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsNONTERM_DotNetTypeDeclaration => Tag == 71;

            /// <summary>
            /// Case 72.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 72)]
            public static nonTerminalId NONTERM_DotNetIdentifier => _unique_NONTERM_DotNetIdentifier;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsNONTERM_DotNetIdentifier => Tag == 72;

            /// <summary>
            /// Case 73.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 73)]
            public static nonTerminalId NONTERM_DotNetTypeAliasOpt => _unique_NONTERM_DotNetTypeAliasOpt;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsNONTERM_DotNetTypeAliasOpt => Tag == 73;

            /// <summary>
            /// Case 74.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 74)]
            public static nonTerminalId NONTERM_DataSetOpt => _unique_NONTERM_DataSetOpt;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsNONTERM_DataSetOpt => Tag == 74;

            /// <summary>
            /// Case 75, the sequence form. ReportDataItems is 76 and ReportDataItem is 77.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 75)]
            public static nonTerminalId NONTERM_ReportDataItemsSeq => _unique_NONTERM_ReportDataItemsSeq;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsNONTERM_ReportDataItemsSeq => Tag == 75;

            /// <summary>
            /// Case 76.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 76)]
            public static nonTerminalId NONTERM_ReportDataItems => _unique_NONTERM_ReportDataItems;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsNONTERM_ReportDataItems => Tag == 76;

            /// <summary>
            /// Case 77.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 77)]
            public static nonTerminalId NONTERM_ReportDataItem => _unique_NONTERM_ReportDataItem;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsNONTERM_ReportDataItem => Tag == 77;

            /// <summary>
            /// Case 78. ReportColumns at 93 is a separate case.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 78)]
            public static nonTerminalId NONTERM_ReportColumn => _unique_NONTERM_ReportColumn;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsNONTERM_ReportColumn => Tag == 78;

            /// <summary>
            /// Case 79.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 79)]
            public static nonTerminalId NONTERM_ReportDataItemElementSeq => _unique_NONTERM_ReportDataItemElementSeq;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsNONTERM_ReportDataItemElementSeq => Tag == 79;

            /// <summary>
            /// Case 80.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 80)]
            public static nonTerminalId NONTERM_ReportDataItemElement => _unique_NONTERM_ReportDataItemElement;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsNONTERM_ReportDataItemElement => Tag == 80;

            /// <summary>
            /// Case 81.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 81)]
            public static nonTerminalId NONTERM_ReportElement => _unique_NONTERM_ReportElement;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsNONTERM_ReportElement => Tag == 81;

            /// <summary>
            /// Case 82.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 82)]
            public static nonTerminalId NONTERM_RequestPageOpt => _unique_NONTERM_RequestPageOpt;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsNONTERM_RequestPageOpt => Tag == 82;

            /// <summary>
            /// Case 83.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 83)]
            public static nonTerminalId NONTERM_RenderingOpt => _unique_NONTERM_RenderingOpt;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsNONTERM_RenderingOpt => Tag == 83;

            /// <summary>
            /// Case 84.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 84)]
            public static nonTerminalId NONTERM_ReportLayoutSeq => _unique_NONTERM_ReportLayoutSeq;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsNONTERM_ReportLayoutSeq => Tag == 84;

            /// <summary>
            /// Case 85.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 85)]
            public static nonTerminalId NONTERM_ReportLayout => _unique_NONTERM_ReportLayout;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsNONTERM_ReportLayout => Tag == 85;

            /// <summary>
            /// Case 86.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 86)]
            public static nonTerminalId NONTERM_LabelsOpt => _unique_NONTERM_LabelsOpt;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsNONTERM_LabelsOpt => Tag == 86;

            /// <summary>
            /// Case 87.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 87)]
            public static nonTerminalId NONTERM_ReportLabelSeq => _unique_NONTERM_ReportLabelSeq;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsNONTERM_ReportLabelSeq => Tag == 87;

            /// <summary>
            /// Case 88.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 88)]
            public static nonTerminalId NONTERM_ReportLabel => _unique_NONTERM_ReportLabel;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsNONTERM_ReportLabel => Tag == 88;

            /// <summary>
            /// Case 89.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 89)]
            public static nonTerminalId NONTERM_DataSetChangesOpt => _unique_NONTERM_DataSetChangesOpt;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsNONTERM_DataSetChangesOpt => Tag == 89;

            /// <summary>
            /// Case 90.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 90)]
            public static nonTerminalId NONTERM_DataSetChangeSeq => _unique_NONTERM_DataSetChangeSeq;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsNONTERM_DataSetChangeSeq => Tag == 90;

            /// <summary>
            /// Case 91.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 91)]
            public static nonTerminalId NONTERM_DataSetChange => _unique_NONTERM_DataSetChange;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsNONTERM_DataSetChange => Tag == 91;

            /// <summary>
            /// Case 92.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 92)]
            public static nonTerminalId NONTERM_ConcreteDataSetChange => _unique_NONTERM_ConcreteDataSetChange;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsNONTERM_ConcreteDataSetChange => Tag == 92;

            /// <summary>
            /// Case 93.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 93)]
            public static nonTerminalId NONTERM_ReportColumns => _unique_NONTERM_ReportColumns;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsNONTERM_ReportColumns => Tag == 93;

            /// <summary>
            /// Case 94.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 94)]
            public static nonTerminalId NONTERM_RequestPageExtensionOpt => _unique_NONTERM_RequestPageExtensionOpt;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsNONTERM_RequestPageExtensionOpt => Tag == 94;

            /// <summary>
            /// Case 95.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 95)]
            public static nonTerminalId NONTERM_PageExtensionLayoutOpt => _unique_NONTERM_PageExtensionLayoutOpt;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsNONTERM_PageExtensionLayoutOpt => Tag == 95;

            /// <summary>
            /// Case 96.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 96)]
            public static nonTerminalId NONTERM_ControlChangeSeq => _unique_NONTERM_ControlChangeSeq;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsNONTERM_ControlChangeSeq => Tag == 96;

            /// <summary>
            /// Case 97.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 97)]
            public static nonTerminalId NONTERM_ControlChange => _unique_NONTERM_ControlChange;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsNONTERM_ControlChange => Tag == 97;

            /// <summary>
            /// Case 98.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 98)]
            public static nonTerminalId NONTERM_ConcreteControlChange => _unique_NONTERM_ConcreteControlChange;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsNONTERM_ConcreteControlChange => Tag == 98;

            /// <summary>
            /// Case 99.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 99)]
            public static nonTerminalId NONTERM_PageExtensionActionsOpt => _unique_NONTERM_PageExtensionActionsOpt;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsNONTERM_PageExtensionActionsOpt => Tag == 99;

            /// <summary>
            /// Case 100, the highest nonterminal number here.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 100)]
            public static nonTerminalId NONTERM_ActionChangeSeq => _unique_NONTERM_ActionChangeSeq;

            /// <summary>
            /// True when Tag is 100.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsNONTERM_ActionChangeSeq => Tag == 100;
        }
    }
}
