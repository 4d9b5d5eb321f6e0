/*
 * Gives the parser's token kinds a fixed, numbered identity. Each kind is reached through a static
 * property that returns a stored instance, and a matching Is property tests an instance's integer
 * tag. The tags shown run from 200 for TOKEN_T_ADDFIRST to 217 for TOKEN_error, one per case, and
 * the CompilationMapping attribute on each getter records the same number. Tag exposes the _tag
 * field, and ToString, the comparison overloads, both hash methods and all Equals overloads read
 * only that number, so they agree with one another. The nonTerminalId class that follows declares
 * its own readonly _tag for the non-terminal cases.
 */
namespace Vallavan.Syntax
{
    public static partial class Parser
    {
        public sealed partial class tokenId : global::System.IEquatable<tokenId>, global::System.Collections.IStructuralEquatable, global::System.IComparable<tokenId>, global::System.IComparable, global::System.Collections.IStructuralComparable
        {
            /// <summary>
            /// Returns a single shared instance, so every use of this token yields the same object.
            /// Equality still goes by tag, not by reference.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public static tokenId TOKEN_T_ADDFIRST
            {
                // The case number here must match the tag tested in IsTOKEN_T_ADDFIRST. If the two
                // drift apart, the case and its test no longer agree.
                [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 200)]
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    // The getter only reads _unique_TOKEN_T_ADDFIRST and builds nothing, so that
                    // field must hold a value whose tag is 200 for IsTOKEN_T_ADDFIRST to report
                    // true on what this property returns.
                    return _unique_TOKEN_T_ADDFIRST;
                }
            }

            /// <summary>
            /// An instance property, unlike the static case getter above: it asks whether this
            /// particular value carries tag 200, whichever reference it is.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public bool IsTOKEN_T_ADDFIRST
            {
                // DebuggerNonUserCode makes the debugger step over this getter, so stepping
                // through a tag test lands in the caller rather than here.
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    // This test works only while tag 200 belongs to this case alone. Every token
                    // case has a distinct tag from 200 to 217.
                    return Tag == 200;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCode]
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public static tokenId TOKEN_T_ADDBEFORE
            {
                // Case number 201, one above TOKEN_T_ADDFIRST, so CompareTo puts this token
                // directly after it: 201 - 200 gives 1.
                [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 201)]
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    // Like the other case getters, this returns a stored field, so two reads of
                    // TOKEN_T_ADDBEFORE give the same reference as well as equal tags.
                    return _unique_TOKEN_T_ADDBEFORE;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCode]
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public bool IsTOKEN_T_ADDBEFORE
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    // Any value with tag 201 passes this test, not only the one TOKEN_T_ADDBEFORE
                    // returns, because only the number is compared.
                    return Tag == 201;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCode]
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public static tokenId TOKEN_T_ADDAFTER
            {
                // Tag 202. Sorting follows these numbers and not the names, so TOKEN_T_ADDAFTER
                // (202) comes before TOKEN_T_ADD (203) even though its name is longer.
                [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 202)]
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return _unique_TOKEN_T_ADDAFTER;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCode]
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public bool IsTOKEN_T_ADDAFTER
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    // The Is properties never touch the stored instances, so they give the same
                    // answer for a value reached through Equals or through a collection lookup.
                    return Tag == 202;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCode]
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public static tokenId TOKEN_T_ADD
            {
                // Tag 203. Against TOKEN_T_ADDFIRST, CompareTo gives 203 - 200 = 3, a positive
                // result, so TOKEN_T_ADD sorts after it.
                [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 203)]
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return _unique_TOKEN_T_ADD;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCode]
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public bool IsTOKEN_T_ADD
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    // The test is plain int equality, so exactly one of these Is properties can be
                    // true for any value whose tag lies in 200..217, and none is true for a tag
                    // outside that range.
                    return Tag == 203;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCode]
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public static tokenId TOKEN_T_ACTIONS
            {
                // Tag 204, the first of the three action-related cases, which take consecutive
                // numbers 204, 205 and 206.
                [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 204)]
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return _unique_TOKEN_T_ACTIONS;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCode]
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public bool IsTOKEN_T_ACTIONS
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    // Equivalent to Equals(TOKEN_T_ACTIONS), since both come down to comparing the
                    // tag with 204.
                    return Tag == 204;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCode]
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public static tokenId TOKEN_T_ACTIONREF
            {
                // Tag 205. Against TOKEN_T_ACTION (206), CompareTo gives 205 - 206 = -1, so
                // TOKEN_T_ACTIONREF sorts first.
                [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 205)]
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return _unique_TOKEN_T_ACTIONREF;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCode]
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public bool IsTOKEN_T_ACTIONREF
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    // Reads the Tag property, which returns _tag, so this test and the direct _tag
                    // reads in CompareTo and Equals see the same number.
                    return Tag == 205;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCode]
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public static tokenId TOKEN_T_ACTION
            {
                // Tag 206, the last of the action cases; TOKEN_T_ID follows at 207.
                [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 206)]
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return _unique_TOKEN_T_ACTION;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCode]
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public bool IsTOKEN_T_ACTION
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    // True only for tag 206; a value with tag 205 or 204 fails, even though those
                    // cases share part of the name.
                    return Tag == 206;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCode]
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public static tokenId TOKEN_T_ID
            {
                // Tag 207. Hashing returns the tag, so this case hashes to 207.
                [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 207)]
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return _unique_TOKEN_T_ID;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCode]
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public bool IsTOKEN_T_ID
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    // Any code that checks a token's kind through this property depends on the
                    // number 207 staying attached to TOKEN_T_ID.
                    return Tag == 207;
                }
            }

            /// <summary>
            /// TOKEN_T_EOF has tag 208 and TOKEN_end_of_input has tag 216. The two never compare
            /// equal, so a check for one does not match the other.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public static tokenId TOKEN_T_EOF
            {
                // Tag 208. TOKEN_T_EOF sorts before the literal-value cases 209..215, since each
                // of those subtractions gives a positive result from their side.
                [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 208)]
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    // Returns the stored EOF instance; its tag must stay 208, or IsTOKEN_T_EOF
                    // would stop recognising the value this getter hands out.
                    return _unique_TOKEN_T_EOF;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCode]
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public bool IsTOKEN_T_EOF
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    // Tests 208 only, so a value with tag 216 (TOKEN_end_of_input) reports false
                    // here, and IsTOKEN_end_of_input reports false for this case.
                    return Tag == 208;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCode]
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public static tokenId TOKEN_T_DATETIME
            {
                // Tag 209. Against TOKEN_T_DATE (211), CompareTo gives 209 - 211 = -2, so
                // TOKEN_T_DATETIME sorts first.
                [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 209)]
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return _unique_TOKEN_T_DATETIME;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCode]
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public bool IsTOKEN_T_DATETIME
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    // Matches tag 209 alone; TOKEN_T_TIME at 210 and TOKEN_T_DATE at 211 each have
                    // their own test.
                    return Tag == 209;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCode]
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public static tokenId TOKEN_T_TIME
            {
                // Tag 210, between TOKEN_T_DATETIME and TOKEN_T_DATE in sort order.
                [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 210)]
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return _unique_TOKEN_T_TIME;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCode]
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public bool IsTOKEN_T_TIME
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return Tag == 210;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCode]
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public static tokenId TOKEN_T_DATE
            {
                // Tag 211. Against TOKEN_T_TIME, CompareTo gives 211 - 210 = 1.
                [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 211)]
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return _unique_TOKEN_T_DATE;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCode]
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public bool IsTOKEN_T_DATE
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return Tag == 211;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCode]
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public static tokenId TOKEN_T_STRING
            {
                // Tag 212. The hash of this case is 212, distinct from every other case shown.
                [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 212)]
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return _unique_TOKEN_T_STRING;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCode]
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public bool IsTOKEN_T_STRING
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return Tag == 212;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCode]
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public static tokenId TOKEN_T_BIGINT
            {
                // Tag 213. Against TOKEN_T_INT (214), CompareTo gives -1, so TOKEN_T_BIGINT sorts
                // before TOKEN_T_INT.
                [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 213)]
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return _unique_TOKEN_T_BIGINT;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCode]
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public bool IsTOKEN_T_BIGINT
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return Tag == 213;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCode]
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public static tokenId TOKEN_T_INT
            {
                // Tag 214. Against TOKEN_T_REAL (215), the difference is -1; in the other
                // direction it is 1.
                [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 214)]
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return _unique_TOKEN_T_INT;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCode]
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public bool IsTOKEN_T_INT
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return Tag == 214;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCode]
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public static tokenId TOKEN_T_REAL
            {
                // Tag 215, the last literal-value case before TOKEN_end_of_input at 216.
                [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 215)]
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return _unique_TOKEN_T_REAL;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCode]
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public bool IsTOKEN_T_REAL
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    // Only tag 215 passes; TOKEN_T_INT and TOKEN_T_BIGINT fail despite also naming
                    // numeric literals.
                    return Tag == 215;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCode]
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public static tokenId TOKEN_end_of_input
            {
                // Tag 216, one below TOKEN_error, so CompareTo(TOKEN_error) on this value gives
                // 216 - 217 = -1.
                [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 216)]
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return _unique_TOKEN_end_of_input;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCode]
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public bool IsTOKEN_end_of_input
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    // A reader loop that stops on this property does not stop on TOKEN_T_EOF,
                    // whose tag is 208.
                    return Tag == 216;
                }
            }

            /// <summary>
            /// TOKEN_error has tag 217, the highest tag shown, so it sorts after every other token
            /// here.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public static tokenId TOKEN_error
            {
                // Tag 217. The greatest difference between two cases shown is 217 - 200 = 17,
                // against TOKEN_T_ADDFIRST.
                [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 217)]
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return _unique_TOKEN_error;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCode]
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public bool IsTOKEN_error
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    // True only for 217; every other case shown reports false here.
                    return Tag == 217;
                }
            }

            /// <summary>
            /// This is the only value that ordering, equality and hashing read. Two tokenId values
            /// with the same tag act as the same token everywhere in this type.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public int Tag
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    // No setter is declared, so within these members the tag can be read but not
                    // changed through this property.
                    return _tag;
                }
            }

            /// <summary>
            /// Internal, so it is reachable only from inside the assembly, and it returns object
            /// rather than string.
            /// </summary>
            [global::System.Runtime.CompilerServices.SpecialName]
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal object __DebugDisplay()
            {
                // Supplies the text the debugger shows for this value. The width and precision
                // flags limit how much of it is printed.
                return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<tokenId, string>, global::Microsoft.FSharp.Core.Unit, string, string, string>("%+0.8A")).Invoke(this);
            }

            public override string ToString()
            {
                // Prints the number only, not the case name: TOKEN_T_EOF gives "tokenId { Tag =
                // 208 }". The doubled braces in the interpolated string produce single literal
                // braces.
                return $"tokenId {{ Tag = {this.Tag} }}";
            }

            /// <summary>
            /// Orders tokens by tag, and a null argument sorts below any token. Only the sign of
            /// the result carries meaning, not its size.
            /// </summary>
            public int CompareTo(tokenId obj)
            {
                // Null handling ranks nulls lowest: a null on either side sorts first, and two
                // nulls compare equal.
                if (this != null)
                {
                    if (obj != null)
                    {
                        // Both tags are copied into locals, so the equality test and the
                        // subtraction use the same two numbers.
                        var i = _tag;
                        var j = obj._tag;

                        // Equal tags return 0 directly, so the same token always compares equal to
                        // itself.
                        if (i == j)
                        {
                            // Any two values with equal tags return 0 here, even if they are
                            // different references.
                            return 0;
                        }

                        // The gap between tags gives the sign. For example, TOKEN_T_ADD (203)
                        // against TOKEN_T_INT (214) gives -11, and the reverse gives 11. With tags
                        // only in 200..217, the subtraction cannot overflow.
                        return i - j;
                    }

                    // A non-null token sorts after null.
                    return 1;
                }
                else
                {
                    // The this-is-null branch: a non-null argument then sorts after it, giving -1,
                    // the mirror of the 1 returned above.
                    if (obj != null)
                    {
                        return -1;
                    }

                    // Both sides null, so neither orders before the other.
                    return 0;
                }
            }

            public int CompareTo(object obj)
            {
                // A non-tokenId argument makes this cast throw InvalidCastException. A null
                // argument passes the cast and returns 1 from the typed overload.
                return CompareTo((tokenId)obj);
            }

            /// <summary>
            /// The comparer is never consulted, because the tag is a plain int and needs no
            /// element-wise comparison. The result always matches CompareTo(tokenId).
            /// </summary>
            public int CompareTo(object obj, global::System.Collections.IComparer comp)
            {
                // The cast is done once up front, so a wrong argument type fails here before any
                // tag is read.
                tokenId s0 = (tokenId)obj;

                // Same three-way null handling as the typed overload, so both overloads rank null
                // values the same way.
                if (this != null)
                {
                    // Tests the cast argument again rather than s0; both refer to the same object,
                    // so this branch behaves as a test on s0 would.
                    if ((tokenId)obj != null)
                    {
                        var i = _tag;
                        // Reads the tag through s0, the value cast once above, rather than casting
                        // obj again.
                        var j = s0._tag;

                        if (i == j)
                        {
                            return 0;
                        }

                        // As in the typed overload, the sign comes from the tag difference.
                        // Sorting with either overload therefore gives the same order.
                        return i - j;
                    }

                    // A null obj gives 1 here, the same answer CompareTo(tokenId) gives for a null
                    // argument.
                    return 1;
                }
                else
                {
                    if ((tokenId)obj != null)
                    {
                        // Reached only when this is null and the argument is not; -1 keeps null
                        // below every token.
                        return -1;
                    }

                    // Both null: 0, matching the typed overload.
                    return 0;
                }
            }

            /// <summary>
            /// Hashing by tag keeps the hash in step with Equals: equal tags always give equal
            /// hashes. For example, TOKEN_T_INT hashes to 214.
            /// </summary>
            public int GetHashCode(global::System.Collections.IEqualityComparer comp)
            {
                if (this != null)
                {
                    // The tag is the hash, so the 18 cases shown get the distinct hashes 200 to
                    // 217 and never collide with one another in a hash table.
                    return _tag;
                }

                // Returned only on the null branch; no case shown hashes to 0, since every tag
                // here is at least 200.
                return 0;
            }

            /// <summary>
            /// Goes through the F# generic equality comparer. The result is still just the tag, so
            /// it equals GetHashCode(comp) for any comparer.
            /// </summary>
            public sealed override int GetHashCode()
            {
                // Stays consistent with Equals(object): any two values it calls equal share a tag
                // and so share this hash.
                return GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// The comparer is ignored, and two values are equal exactly when their tags match. A
            /// null argument is never equal to a token.
            /// </summary>
            public bool Equals(tokenId obj, global::System.Collections.IEqualityComparer comp)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        // Example: TOKEN_T_ID against a value with tag 207 gives true; against
                        // TOKEN_T_EOF, 207 == 208 gives false.
                        var i = _tag;
                        var j = obj._tag;

                        return i == j;
                    }

                    // A non-null token against a null argument is unequal, matching CompareTo,
                    // which returns 1 in that case.
                    return false;
                }
                else
                {
                    // When this is null, the result is true only for a null argument, the same
                    // case in which CompareTo returns 0.
                    return obj == null;
                }
            }

            /// <summary>
            /// Anything that is not a tokenId, including null, is never equal to a token. No
            /// exception is thrown for a foreign type.
            /// </summary>
            public bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
            {
                // The type test comes first, so the typed overload is only ever called with a
                // tokenId or with a null that fails the pattern.
                return obj is tokenId s0 && Equals(s0, comp);
            }

            /// <summary>
            /// Uses the same tag rule as the comparer overload, so IEquatable and structural
            /// equality never disagree.
            /// </summary>
            public bool Equals(tokenId obj)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        // Same reads and test as the comparer overload; if either body changes,
                        // the other must change with it for the two overloads to keep giving the
                        // same result.
                        var i = _tag;
                        var j = obj._tag;

                        return i == j;
                    }

                    // Null argument with a non-null token: false, so a token is never equal to
                    // null.
                    return false;
                }
                else
                {
                    // Null compared with null gives true, the same rule the comparer overload
                    // applies.
                    return obj == null;
                }
            }

            /// <summary>
            /// Sealed together with GetHashCode so the tag-based equality and hash cannot be
            /// overridden separately and fall out of step.
            /// </summary>
            public sealed override bool Equals(object obj)
            {
                // A pattern match rather than a cast, so an unrelated object returns false instead
                // of throwing.
                return obj is tokenId s0 && Equals(s0);
            }
        }

        [global::System.Serializable]
        [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.SumType)]
        public sealed partial class nonTerminalId : global::System.IEquatable<nonTerminalId>, global::System.Collections.IStructuralEquatable, global::System.IComparable<nonTerminalId>, global::System.IComparable, global::System.Collections.IStructuralComparable
        {
            /// <summary>
            /// Holds the case number for a non-terminal. Like the token tag, it is fixed at
            /// construction and never changes afterwards.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly int _tag;
        }
    }
}
