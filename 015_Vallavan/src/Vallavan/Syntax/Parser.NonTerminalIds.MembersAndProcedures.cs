/*
 * Identifies grammar nonterminals for analysis-view changes, code sections, members, procedures,
 * events, annotations, triggers and variable declarations by an integer Tag, numbered 126 to 151
 * in this part of the class. Most nonterminals here get a pair of members: a static property that
 * hands back an instance held in a `_unique_` field, and an instance property that reports whether
 * `this.Tag` equals that nonterminal's number. Callers can fetch a case through the static
 * property and test any value through the matching `Is` check. The debugger attributes on every
 * member make a debugger step over these accessors and hide them from variable views.
 */
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax
{
    public static partial class Parser
    {
        public sealed partial class nonTerminalId
        {
            /// <summary>
            /// True only when Tag is 126; no static accessor for this case appears in this part of
            /// the class, so the number alone ties the check to its case. DebuggerNonUserCode makes
            /// the debugger step over this getter, and DebuggerBrowsable Never keeps it out of
            /// watch and locals windows, which is why the same two attributes sit on every member
            /// below.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode, global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public bool IsNONTERM_PageExtensionAnalysisViewsOpt => this.Tag == 126;

            /// <summary>
            /// Returns whatever the `_unique_NONTERM_AnalysisViewChangeList` field holds, so
            /// repeated reads give the same stored instance instead of building a new one.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode, global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public static nonTerminalId NONTERM_AnalysisViewChangeList => _unique_NONTERM_AnalysisViewChangeList;

            /// <summary>
            /// The test is a plain integer comparison on Tag, not a type check, so an instance with
            /// Tag 127 answers true here and false to every other `Is` property in this part of the
            /// class, since each compares against a different literal.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode, global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public bool IsNONTERM_AnalysisViewChangeList => this.Tag == 127;

            /// <summary>
            /// Singleton accessor in the same pattern: the value comes from a stored field, so
            /// callers share one instance of this case.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode, global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public static nonTerminalId NONTERM_AnalysisViewChange => _unique_NONTERM_AnalysisViewChange;

            /// <summary>
            /// Tag 128 follows directly after the list case at 127; the numbers in this part run
            /// without gaps from 126 to 151.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode, global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public bool IsNONTERM_AnalysisViewChange => this.Tag == 128;

            /// <summary>
            /// Returns the stored instance for the code nonterminal; reading the property has no
            /// side effects and allocates nothing.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode, global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public static nonTerminalId NONTERM_Code => _unique_NONTERM_Code;

            /// <summary>
            /// If the number 129 changes, this literal must change with it, or the check will
            /// answer for whichever case now carries 129.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode, global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public bool IsNONTERM_Code => this.Tag == 129;

            [global::System.Diagnostics.DebuggerNonUserCode, global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public static nonTerminalId NONTERM_Members => _unique_NONTERM_Members;

            /// <summary>
            /// Worked example: for an instance with Tag 130, this property is true and
            /// IsNONTERM_Member, at 131, is false, so callers can tell the plural and singular
            /// nonterminals apart by this check alone.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode, global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public bool IsNONTERM_Members => this.Tag == 130;

            [global::System.Diagnostics.DebuggerNonUserCode, global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public static nonTerminalId NONTERM_Member => _unique_NONTERM_Member;

            /// <summary>
            /// Compares against 131, one above the members list; the two checks never both hold for
            /// one instance, because Tag has a single value.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode, global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public bool IsNONTERM_Member => this.Tag == 131;

            [global::System.Diagnostics.DebuggerNonUserCode, global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public static nonTerminalId NONTERM_DeclarationIdentifierCommaList => _unique_NONTERM_DeclarationIdentifierCommaList;

            /// <summary>
            /// True for Tag 132 only; the comma list of declaration identifiers has its own number,
            /// separate from the variable-declaration cases that follow.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode, global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public bool IsNONTERM_DeclarationIdentifierCommaList => this.Tag == 132;

            [global::System.Diagnostics.DebuggerNonUserCode, global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public static nonTerminalId NONTERM_MemberVariableDeclarations => _unique_NONTERM_MemberVariableDeclarations;

            /// <summary>
            /// Checks 133; the three member-variable cases use 133, 134 and 135, in that order.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode, global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public bool IsNONTERM_MemberVariableDeclarations => this.Tag == 133;

            [global::System.Diagnostics.DebuggerNonUserCode, global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public static nonTerminalId NONTERM_MemberVariableDeclSeq => _unique_NONTERM_MemberVariableDeclSeq;

            /// <summary>
            /// A sequence instance has Tag 134 and so fails both
            /// IsNONTERM_MemberVariableDeclarations (133) and IsNONTERM_MemberVariableDecl (135).
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode, global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public bool IsNONTERM_MemberVariableDeclSeq => this.Tag == 134;

            [global::System.Diagnostics.DebuggerNonUserCode, global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public static nonTerminalId NONTERM_MemberVariableDecl => _unique_NONTERM_MemberVariableDecl;

            /// <summary>
            /// True only at 135, the last of the member-variable numbers.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode, global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public bool IsNONTERM_MemberVariableDecl => this.Tag == 135;

            [global::System.Diagnostics.DebuggerNonUserCode, global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public static nonTerminalId NONTERM_Procedure => _unique_NONTERM_Procedure;

            /// <summary>
            /// Tag 136 marks the procedure nonterminal; its header (138), body (149) and optional
            /// body (150) each have their own number and check, so this one is false for them.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode, global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public bool IsNONTERM_Procedure => this.Tag == 136;

            [global::System.Diagnostics.DebuggerNonUserCode, global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public static nonTerminalId NONTERM_SemicolonOpt => _unique_NONTERM_SemicolonOpt;

            /// <summary>
            /// Checks 137, placed between the procedure at 136 and the procedure header at 138.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode, global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public bool IsNONTERM_SemicolonOpt => this.Tag == 137;

            [global::System.Diagnostics.DebuggerNonUserCode, global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public static nonTerminalId NONTERM_ProcedureHeader => _unique_NONTERM_ProcedureHeader;

            /// <summary>
            /// True for Tag 138 only; note that a procedure header and an event header (140) are
            /// distinct cases with separate numbers.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode, global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public bool IsNONTERM_ProcedureHeader => this.Tag == 138;

            [global::System.Diagnostics.DebuggerNonUserCode, global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public static nonTerminalId NONTERM_Event => _unique_NONTERM_Event;

            /// <summary>
            /// The event case uses 139 and its header 140, mirroring the procedure and header pair
            /// at 136 and 138 but with no case between them.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode, global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public bool IsNONTERM_Event => this.Tag == 139;

            [global::System.Diagnostics.DebuggerNonUserCode, global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public static nonTerminalId NONTERM_EventHeader => _unique_NONTERM_EventHeader;

            /// <summary>
            /// Returns true solely when Tag equals 140.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode, global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public bool IsNONTERM_EventHeader => this.Tag == 140;

            [global::System.Diagnostics.DebuggerNonUserCode, global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public static nonTerminalId NONTERM_Annotations => _unique_NONTERM_Annotations;

            /// <summary>
            /// The annotation cases occupy 141 to 145; this one, the plural list, is the lowest of
            /// them.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode, global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public bool IsNONTERM_Annotations => this.Tag == 141;

            [global::System.Diagnostics.DebuggerNonUserCode, global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public static nonTerminalId NONTERM_Annotation => _unique_NONTERM_Annotation;

            /// <summary>
            /// Worked example: a single annotation with Tag 142 makes this true while
            /// IsNONTERM_Annotations (141) and IsNONTERM_AnnotationLBrack (143) stay false.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode, global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public bool IsNONTERM_Annotation => this.Tag == 142;

            [global::System.Diagnostics.DebuggerNonUserCode, global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public static nonTerminalId NONTERM_AnnotationLBrack => _unique_NONTERM_AnnotationLBrack;

            /// <summary>
            /// Checks 143, the number for the annotation left-bracket nonterminal.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode, global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public bool IsNONTERM_AnnotationLBrack => this.Tag == 143;

            [global::System.Diagnostics.DebuggerNonUserCode, global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public static nonTerminalId NONTERM_SimpleAnnotation => _unique_NONTERM_SimpleAnnotation;

            /// <summary>
            /// Simple and complex annotations are separate cases at 144 and 145, so code that
            /// accepts both must test both properties.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode, global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public bool IsNONTERM_SimpleAnnotation => this.Tag == 144;

            [global::System.Diagnostics.DebuggerNonUserCode, global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public static nonTerminalId NONTERM_ComplexAnnotation => _unique_NONTERM_ComplexAnnotation;

            /// <summary>
            /// True only for Tag 145, the highest annotation number.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode, global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public bool IsNONTERM_ComplexAnnotation => this.Tag == 145;

            [global::System.Diagnostics.DebuggerNonUserCode, global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public static nonTerminalId NONTERM_ProcedureScope => _unique_NONTERM_ProcedureScope;

            /// <summary>
            /// Tag 146 for procedure scope sits between the annotation block and the trigger cases.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode, global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public bool IsNONTERM_ProcedureScope => this.Tag == 146;

            [global::System.Diagnostics.DebuggerNonUserCode, global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public static nonTerminalId NONTERM_Triggers => _unique_NONTERM_Triggers;

            /// <summary>
            /// The triggers list uses 147 and a single trigger 148; as with members, the plural and
            /// singular checks exclude each other.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode, global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public bool IsNONTERM_Triggers => this.Tag == 147;

            [global::System.Diagnostics.DebuggerNonUserCode, global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public static nonTerminalId NONTERM_Trigger => _unique_NONTERM_Trigger;

            /// <summary>
            /// Returns true only when Tag is 148.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode, global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public bool IsNONTERM_Trigger => this.Tag == 148;

            [global::System.Diagnostics.DebuggerNonUserCode, global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public static nonTerminalId NONTERM_ProcedureBody => _unique_NONTERM_ProcedureBody;

            /// <summary>
            /// Checks 149; the body and the optional body (150) are different cases, so a caller
            /// testing for either must check both.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode, global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public bool IsNONTERM_ProcedureBody => this.Tag == 149;

            [global::System.Diagnostics.DebuggerNonUserCode, global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public static nonTerminalId NONTERM_ProcedureBodyOpt => _unique_NONTERM_ProcedureBodyOpt;

            /// <summary>
            /// True for Tag 150 only, one above the procedure body.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode, global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public bool IsNONTERM_ProcedureBodyOpt => this.Tag == 150;

            /// <summary>
            /// Accessor for the final case in this part of the class; like the others it returns
            /// the value stored in its `_unique_` field.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode, global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public static nonTerminalId NONTERM_LocalVariableDeclarationsOpt => _unique_NONTERM_LocalVariableDeclarationsOpt;

            /// <summary>
            /// Compares against 151, the highest number checked in this part of the class.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode, global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public bool IsNONTERM_LocalVariableDeclarationsOpt => this.Tag == 151;
        }
    }
}
