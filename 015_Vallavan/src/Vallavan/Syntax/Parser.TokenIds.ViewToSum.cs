/*
 * Adds two kinds of member to the parser's token identifier type, for tags 72 through 97: a static
 * accessor for each case from 73 to 97, and an IsTOKEN_T_… test for each case from 72 to 97. Each
 * accessor returns a stored tokenId field instead of building a new object. Each test compares the
 * instance's Tag with one fixed integer. The CompilationMapping attribute on an accessor carries
 * the same number that the matching test checks, so the accessor, attribute and test for one case
 * agree. Tags rise by one as the names run backwards through the alphabet, from VIEW at 72 to SUM
 * at 97.
 */
namespace Vallavan.Syntax;

public static partial class Parser
{
    public sealed partial class tokenId : global::System.IEquatable<Parser.tokenId>, global::System.Collections.IStructuralEquatable, global::System.IComparable<Parser.tokenId>, global::System.IComparable, global::System.Collections.IStructuralComparable {
        /// <summary>
        /// The cast value 0 of DebuggerBrowsableState is Never, so debugger variable windows leave
        /// this property out. DebuggerNonUserCode makes the debugger treat it as non-user code and
        /// step over it.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute((global::System.Diagnostics.DebuggerBrowsableState)0)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool IsTOKEN_T_VIEW {
            // True only when Tag is 72; any other number, such as 73, gives false. The check reads
            // only the integer and does no type test or cast.
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            get => Tag == 72;
        }


        /// <summary>
        /// Static accessor for the case whose tag is 73. It takes no argument and returns the
        /// stored field, so repeated reads give the same reference rather than a fresh object.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute((global::System.Diagnostics.DebuggerBrowsableState)0)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static Parser.tokenId TOKEN_T_VAR {
            // SourceConstructFlags value 8 is UnionCase in FSharp.Core. The second argument, 73,
            // is the same number IsTOKEN_T_VAR compares Tag against, so changing one without the
            // other makes them describe different cases.
            [global::Microsoft.FSharp.Core.CompilationMappingAttribute((global::Microsoft.FSharp.Core.SourceConstructFlags)8, 73)]
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            get => Parser.tokenId._unique_TOKEN_T_VAR;
        }

        [global::System.Diagnostics.DebuggerBrowsableAttribute((global::System.Diagnostics.DebuggerBrowsableState)0)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool IsTOKEN_T_VAR {
            // Compares Tag with 73 by exact equality, not by range, so a Tag of 74 gives false.
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            get => Tag == 73;
        }


        /// <summary>
        /// Returns the stored TOKEN_T_VALUE field on each read, with no allocation, so repeated
        /// lookups stay cheap.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute((global::System.Diagnostics.DebuggerBrowsableState)0)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static Parser.tokenId TOKEN_T_VALUE {
            // Case number 74, one past TOKEN_T_VAR's 73; flag 8 marks the getter as yielding a
            // union case.
            [global::Microsoft.FSharp.Core.CompilationMappingAttribute((global::Microsoft.FSharp.Core.SourceConstructFlags)8, 74)]
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            get => Parser.tokenId._unique_TOKEN_T_VALUE;
        }

        [global::System.Diagnostics.DebuggerBrowsableAttribute((global::System.Diagnostics.DebuggerBrowsableState)0)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool IsTOKEN_T_VALUE {
            // Exact test Tag == 74: its neighbours in this file, tags 73 and 75, both give false.
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            get => Tag == 74;
        }


        /// <summary>
        /// Accessor for tag 75. Like the others it is static, so callers reach it through the type,
        /// as Parser.tokenId.TOKEN_T_USING, not through an instance.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute((global::System.Diagnostics.DebuggerBrowsableState)0)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static Parser.tokenId TOKEN_T_USING {
            // Mapping number 75 matches the value that IsTOKEN_T_USING checks below.
            [global::Microsoft.FSharp.Core.CompilationMappingAttribute((global::Microsoft.FSharp.Core.SourceConstructFlags)8, 75)]
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            get => Parser.tokenId._unique_TOKEN_T_USING;
        }

        [global::System.Diagnostics.DebuggerBrowsableAttribute((global::System.Diagnostics.DebuggerBrowsableState)0)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool IsTOKEN_T_USING {
            // True only for Tag 75. Because it reads Tag on the instance, calling it through a
            // null reference throws instead of returning false.
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            get => Tag == 75;
        }


        /// <summary>
        /// Returns the stored TOKEN_T_USERCONTROL field; the getter neither inspects nor changes
        /// any state.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute((global::System.Diagnostics.DebuggerBrowsableState)0)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static Parser.tokenId TOKEN_T_USERCONTROL {
            // The second attribute argument, 76, is the case's number and the same integer its Is
            // test uses.
            [global::Microsoft.FSharp.Core.CompilationMappingAttribute((global::Microsoft.FSharp.Core.SourceConstructFlags)8, 76)]
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            get => Parser.tokenId._unique_TOKEN_T_USERCONTROL;
        }

        [global::System.Diagnostics.DebuggerBrowsableAttribute((global::System.Diagnostics.DebuggerBrowsableState)0)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool IsTOKEN_T_USERCONTROL {
            // Tag 76 gives true; every other Tag, including 0 or a negative number, gives false.
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            get => Tag == 76;
        }


        /// <summary>
        /// Read-only static property for tag 77. It has no setter, so the stored case value cannot
        /// be replaced through this member.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute((global::System.Diagnostics.DebuggerBrowsableState)0)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static Parser.tokenId TOKEN_T_UPPERLIMIT {
            // Flag 8 with number 77 ties this getter to the case that IsTOKEN_T_UPPERLIMIT tests.
            [global::Microsoft.FSharp.Core.CompilationMappingAttribute((global::Microsoft.FSharp.Core.SourceConstructFlags)8, 77)]
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            get => Parser.tokenId._unique_TOKEN_T_UPPERLIMIT;
        }

        [global::System.Diagnostics.DebuggerBrowsableAttribute((global::System.Diagnostics.DebuggerBrowsableState)0)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool IsTOKEN_T_UPPERLIMIT {
            // A single equality check against 77, so its cost is the same for every case, however
            // many cases the type has.
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            get => Tag == 77;
        }


        /// <summary>
        /// Accessor for tag 78; it returns the stored field directly.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute((global::System.Diagnostics.DebuggerBrowsableState)0)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static Parser.tokenId TOKEN_T_UNTIL {
            // Number 78, part of the one-step sequence from 72 at the top of this file to 97 at
            // the bottom.
            [global::Microsoft.FSharp.Core.CompilationMappingAttribute((global::Microsoft.FSharp.Core.SourceConstructFlags)8, 78)]
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            get => Parser.tokenId._unique_TOKEN_T_UNTIL;
        }

        [global::System.Diagnostics.DebuggerBrowsableAttribute((global::System.Diagnostics.DebuggerBrowsableState)0)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool IsTOKEN_T_UNTIL {
            // True exactly when Tag is 78. Each test here checks a different integer, so any one
            // value passes at most one of them.
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            get => Tag == 78;
        }


        /// <summary>
        /// Static accessor for tag 79, hidden from debugger displays like the other members here.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute((global::System.Diagnostics.DebuggerBrowsableState)0)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static Parser.tokenId TOKEN_T_TYPE {
            // 79 is the case number recorded for TOKEN_T_TYPE and the one IsTOKEN_T_TYPE checks.
            [global::Microsoft.FSharp.Core.CompilationMappingAttribute((global::Microsoft.FSharp.Core.SourceConstructFlags)8, 79)]
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            get => Parser.tokenId._unique_TOKEN_T_TYPE;
        }

        [global::System.Diagnostics.DebuggerBrowsableAttribute((global::System.Diagnostics.DebuggerBrowsableState)0)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool IsTOKEN_T_TYPE {
            // Compares Tag with 79; a Tag of 80, the number IsTOKEN_T_TRUE looks for, gives false
            // here.
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            get => Tag == 79;
        }


        /// <summary>
        /// Returns the stored TOKEN_T_TRUE field for tag 80 without constructing anything.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute((global::System.Diagnostics.DebuggerBrowsableState)0)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static Parser.tokenId TOKEN_T_TRUE {
            // Mapping number 80 matches the Tag test that follows.
            [global::Microsoft.FSharp.Core.CompilationMappingAttribute((global::Microsoft.FSharp.Core.SourceConstructFlags)8, 80)]
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            get => Parser.tokenId._unique_TOKEN_T_TRUE;
        }

        [global::System.Diagnostics.DebuggerBrowsableAttribute((global::System.Diagnostics.DebuggerBrowsableState)0)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool IsTOKEN_T_TRUE {
            // True only for Tag 80. It is a plain tag check and does not depend on reference
            // identity with the stored field.
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            get => Tag == 80;
        }


        /// <summary>
        /// Accessor for tag 81. Reading it twice gives the same reference both times, because it
        /// returns one stored field.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute((global::System.Diagnostics.DebuggerBrowsableState)0)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static Parser.tokenId TOKEN_T_TRIGGER {
            // Case number 81 under flag 8, UnionCase.
            [global::Microsoft.FSharp.Core.CompilationMappingAttribute((global::Microsoft.FSharp.Core.SourceConstructFlags)8, 81)]
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            get => Parser.tokenId._unique_TOKEN_T_TRIGGER;
        }

        [global::System.Diagnostics.DebuggerBrowsableAttribute((global::System.Diagnostics.DebuggerBrowsableState)0)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool IsTOKEN_T_TRIGGER {
            // Tag == 81 test. Callers can chain these properties to branch over several tokens,
            // since at most one of them is true for a given instance.
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            get => Tag == 81;
        }


        /// <summary>
        /// Static accessor for tag 82, with a getter only.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute((global::System.Diagnostics.DebuggerBrowsableState)0)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static Parser.tokenId TOKEN_T_TO {
            // The number 82 here and in IsTOKEN_T_TO below must stay equal for the attribute to
            // describe the case that test recognises.
            [global::Microsoft.FSharp.Core.CompilationMappingAttribute((global::Microsoft.FSharp.Core.SourceConstructFlags)8, 82)]
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            get => Parser.tokenId._unique_TOKEN_T_TO;
        }

        [global::System.Diagnostics.DebuggerBrowsableAttribute((global::System.Diagnostics.DebuggerBrowsableState)0)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool IsTOKEN_T_TO {
            // True only when Tag is 82; tag 83, one entry down, is the one IsTOKEN_T_THEN matches.
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            get => Tag == 82;
        }


        /// <summary>
        /// Returns the stored field for the case numbered 83.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute((global::System.Diagnostics.DebuggerBrowsableState)0)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static Parser.tokenId TOKEN_T_THEN {
            // Attribute number 83, equal to the tag that IsTOKEN_T_THEN compares.
            [global::Microsoft.FSharp.Core.CompilationMappingAttribute((global::Microsoft.FSharp.Core.SourceConstructFlags)8, 83)]
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            get => Parser.tokenId._unique_TOKEN_T_THEN;
        }

        [global::System.Diagnostics.DebuggerBrowsableAttribute((global::System.Diagnostics.DebuggerBrowsableState)0)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool IsTOKEN_T_THEN {
            // Exact match on 83; on a non-null instance, an unexpected Tag simply gives false
            // rather than an exception.
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            get => Tag == 83;
        }


        /// <summary>
        /// Accessor for tag 84, static and read-only.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute((global::System.Diagnostics.DebuggerBrowsableState)0)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static Parser.tokenId TOKEN_T_TEXTELEMENT {
            // 84 is the case number, and flag 8 marks it as a union case.
            [global::Microsoft.FSharp.Core.CompilationMappingAttribute((global::Microsoft.FSharp.Core.SourceConstructFlags)8, 84)]
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            get => Parser.tokenId._unique_TOKEN_T_TEXTELEMENT;
        }

        [global::System.Diagnostics.DebuggerBrowsableAttribute((global::System.Diagnostics.DebuggerBrowsableState)0)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool IsTOKEN_T_TEXTELEMENT {
            // Compares Tag with 84 and returns the result directly, with no branching.
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            get => Tag == 84;
        }


        /// <summary>
        /// Returns the stored TOKEN_T_TEXTCONST field for tag 85.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute((global::System.Diagnostics.DebuggerBrowsableState)0)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static Parser.tokenId TOKEN_T_TEXTCONST {
            // Case number 85, matching the test in IsTOKEN_T_TEXTCONST.
            [global::Microsoft.FSharp.Core.CompilationMappingAttribute((global::Microsoft.FSharp.Core.SourceConstructFlags)8, 85)]
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            get => Parser.tokenId._unique_TOKEN_T_TEXTCONST;
        }

        [global::System.Diagnostics.DebuggerBrowsableAttribute((global::System.Diagnostics.DebuggerBrowsableState)0)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool IsTOKEN_T_TEXTCONST {
            // True when Tag is 85. A Tag of 86, for example, gives false here and true in
            // IsTOKEN_T_TEXTATTRIBUTE.
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            get => Tag == 85;
        }


        /// <summary>
        /// Static accessor for tag 86, returning its stored field.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute((global::System.Diagnostics.DebuggerBrowsableState)0)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static Parser.tokenId TOKEN_T_TEXTATTRIBUTE {
            // Number 86 under the UnionCase flag, the same integer checked two members below.
            [global::Microsoft.FSharp.Core.CompilationMappingAttribute((global::Microsoft.FSharp.Core.SourceConstructFlags)8, 86)]
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            get => Parser.tokenId._unique_TOKEN_T_TEXTATTRIBUTE;
        }

        [global::System.Diagnostics.DebuggerBrowsableAttribute((global::System.Diagnostics.DebuggerBrowsableState)0)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool IsTOKEN_T_TEXTATTRIBUTE {
            // A single comparison against 86; any other Tag gives false.
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            get => Tag == 86;
        }


        /// <summary>
        /// Returns the stored field for tag 87 without creating a new value.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute((global::System.Diagnostics.DebuggerBrowsableState)0)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static Parser.tokenId TOKEN_T_TESTREQUESTPAGE {
            // 87 is the case number for TOKEN_T_TESTREQUESTPAGE.
            [global::Microsoft.FSharp.Core.CompilationMappingAttribute((global::Microsoft.FSharp.Core.SourceConstructFlags)8, 87)]
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            get => Parser.tokenId._unique_TOKEN_T_TESTREQUESTPAGE;
        }

        [global::System.Diagnostics.DebuggerBrowsableAttribute((global::System.Diagnostics.DebuggerBrowsableState)0)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool IsTOKEN_T_TESTREQUESTPAGE {
            // True only for Tag 87. This test and the TESTPAGE test (87 and 88) never overlap,
            // even though one name contains the other, because they compare numbers, not text.
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            get => Tag == 87;
        }


        /// <summary>
        /// Accessor for tag 88, static and hidden from the debugger.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute((global::System.Diagnostics.DebuggerBrowsableState)0)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static Parser.tokenId TOKEN_T_TESTPAGE {
            // Number 88, one above TESTREQUESTPAGE's 87.
            [global::Microsoft.FSharp.Core.CompilationMappingAttribute((global::Microsoft.FSharp.Core.SourceConstructFlags)8, 88)]
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            get => Parser.tokenId._unique_TOKEN_T_TESTPAGE;
        }

        [global::System.Diagnostics.DebuggerBrowsableAttribute((global::System.Diagnostics.DebuggerBrowsableState)0)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool IsTOKEN_T_TESTPAGE {
            // True only when Tag equals 88.
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            get => Tag == 88;
        }


        /// <summary>
        /// Returns the stored TOKEN_T_TEMPORARY field for tag 89.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute((global::System.Diagnostics.DebuggerBrowsableState)0)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static Parser.tokenId TOKEN_T_TEMPORARY {
            // Case number 89, the value IsTOKEN_T_TEMPORARY compares with.
            [global::Microsoft.FSharp.Core.CompilationMappingAttribute((global::Microsoft.FSharp.Core.SourceConstructFlags)8, 89)]
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            get => Parser.tokenId._unique_TOKEN_T_TEMPORARY;
        }

        [global::System.Diagnostics.DebuggerBrowsableAttribute((global::System.Diagnostics.DebuggerBrowsableState)0)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool IsTOKEN_T_TEMPORARY {
            // Exact test against 89; tags 88 and 90 both give false.
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            get => Tag == 89;
        }


        /// <summary>
        /// Static accessor for tag 90; reads never allocate.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute((global::System.Diagnostics.DebuggerBrowsableState)0)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static Parser.tokenId TOKEN_T_TABLEEXTENSION {
            // Number 90 for TOKEN_T_TABLEEXTENSION under flag 8.
            [global::Microsoft.FSharp.Core.CompilationMappingAttribute((global::Microsoft.FSharp.Core.SourceConstructFlags)8, 90)]
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            get => Parser.tokenId._unique_TOKEN_T_TABLEEXTENSION;
        }

        [global::System.Diagnostics.DebuggerBrowsableAttribute((global::System.Diagnostics.DebuggerBrowsableState)0)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool IsTOKEN_T_TABLEEXTENSION {
            // True only for Tag 90; a table-related tag such as 93 still gives false, since only
            // exact equality counts.
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            get => Tag == 90;
        }


        /// <summary>
        /// Returns the stored field for tag 91.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute((global::System.Diagnostics.DebuggerBrowsableState)0)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static Parser.tokenId TOKEN_T_TABLEELEMENT {
            // Case number 91, matching the test that follows.
            [global::Microsoft.FSharp.Core.CompilationMappingAttribute((global::Microsoft.FSharp.Core.SourceConstructFlags)8, 91)]
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            get => Parser.tokenId._unique_TOKEN_T_TABLEELEMENT;
        }

        [global::System.Diagnostics.DebuggerBrowsableAttribute((global::System.Diagnostics.DebuggerBrowsableState)0)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool IsTOKEN_T_TABLEELEMENT {
            // Compares Tag with 91.
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            get => Tag == 91;
        }


        /// <summary>
        /// Accessor for tag 92, returning the stored TOKEN_T_TABLEDATA field.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute((global::System.Diagnostics.DebuggerBrowsableState)0)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static Parser.tokenId TOKEN_T_TABLEDATA {
            // Number 92 under the UnionCase flag.
            [global::Microsoft.FSharp.Core.CompilationMappingAttribute((global::Microsoft.FSharp.Core.SourceConstructFlags)8, 92)]
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            get => Parser.tokenId._unique_TOKEN_T_TABLEDATA;
        }

        [global::System.Diagnostics.DebuggerBrowsableAttribute((global::System.Diagnostics.DebuggerBrowsableState)0)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool IsTOKEN_T_TABLEDATA {
            // True when Tag is 92 and false otherwise, including for 91 and 93.
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            get => Tag == 92;
        }


        /// <summary>
        /// Static accessor for tag 93, read-only.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute((global::System.Diagnostics.DebuggerBrowsableState)0)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static Parser.tokenId TOKEN_T_TABLE {
            // Case number 93, the one IsTOKEN_T_TABLE checks.
            [global::Microsoft.FSharp.Core.CompilationMappingAttribute((global::Microsoft.FSharp.Core.SourceConstructFlags)8, 93)]
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            get => Parser.tokenId._unique_TOKEN_T_TABLE;
        }

        [global::System.Diagnostics.DebuggerBrowsableAttribute((global::System.Diagnostics.DebuggerBrowsableState)0)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool IsTOKEN_T_TABLE {
            // Tag == 93. The other TABLE-prefixed cases (90, 91 and 92) do not satisfy this test.
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            get => Tag == 93;
        }


        /// <summary>
        /// Returns the stored field for tag 94.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute((global::System.Diagnostics.DebuggerBrowsableState)0)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static Parser.tokenId TOKEN_T_SYSTEMPART {
            // Number 94 for TOKEN_T_SYSTEMPART.
            [global::Microsoft.FSharp.Core.CompilationMappingAttribute((global::Microsoft.FSharp.Core.SourceConstructFlags)8, 94)]
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            get => Parser.tokenId._unique_TOKEN_T_SYSTEMPART;
        }

        [global::System.Diagnostics.DebuggerBrowsableAttribute((global::System.Diagnostics.DebuggerBrowsableState)0)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool IsTOKEN_T_SYSTEMPART {
            // True only for Tag 94.
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            get => Tag == 94;
        }


        /// <summary>
        /// Accessor for tag 95, returning its stored field.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute((global::System.Diagnostics.DebuggerBrowsableState)0)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static Parser.tokenId TOKEN_T_SYSTEMACTION {
            // Case number 95, equal to the value compared in IsTOKEN_T_SYSTEMACTION.
            [global::Microsoft.FSharp.Core.CompilationMappingAttribute((global::Microsoft.FSharp.Core.SourceConstructFlags)8, 95)]
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            get => Parser.tokenId._unique_TOKEN_T_SYSTEMACTION;
        }

        [global::System.Diagnostics.DebuggerBrowsableAttribute((global::System.Diagnostics.DebuggerBrowsableState)0)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool IsTOKEN_T_SYSTEMACTION {
            // Exact match on 95; the SYSTEM case at 96 gives false here.
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            get => Tag == 95;
        }


        /// <summary>
        /// Static accessor for tag 96.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute((global::System.Diagnostics.DebuggerBrowsableState)0)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static Parser.tokenId TOKEN_T_SYSTEM {
            // Number 96 for TOKEN_T_SYSTEM, one below SUM's 97.
            [global::Microsoft.FSharp.Core.CompilationMappingAttribute((global::Microsoft.FSharp.Core.SourceConstructFlags)8, 96)]
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            get => Parser.tokenId._unique_TOKEN_T_SYSTEM;
        }

        [global::System.Diagnostics.DebuggerBrowsableAttribute((global::System.Diagnostics.DebuggerBrowsableState)0)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool IsTOKEN_T_SYSTEM {
            // True only when Tag is 96; SYSTEMPART (94) and SYSTEMACTION (95) do not match.
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            get => Tag == 96;
        }


        /// <summary>
        /// Returns the stored TOKEN_T_SUM field, the case with the highest tag in this file.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute((global::System.Diagnostics.DebuggerBrowsableState)0)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static Parser.tokenId TOKEN_T_SUM {
            // Case number 97, the last in the 72-to-97 run covered here.
            [global::Microsoft.FSharp.Core.CompilationMappingAttribute((global::Microsoft.FSharp.Core.SourceConstructFlags)8, 97)]
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            get => Parser.tokenId._unique_TOKEN_T_SUM;
        }

        [global::System.Diagnostics.DebuggerBrowsableAttribute((global::System.Diagnostics.DebuggerBrowsableState)0)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool IsTOKEN_T_SUM {
            // The last test in this file: true only for Tag 97.
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            get => Tag == 97;
        }
    }
}
