/*
 * Declares one slice of the parser's nonTerminalId type, an F# union whose cases are marked with
 * FSharp.Core's CompilationMapping attribute, here covering the cases numbered 202 through 227.
 * Each case has a static property that returns the instance stored for that case. Each case
 * through 226 also has an Is property that tests the instance's Tag against the same number.
 * Callers pick a case from a static property and later tell cases apart by Tag, so the number in
 * each attribute and the constant in the matching Is check must stay equal.
 */
using System;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax
{
    public static partial class Parser
    {
        public sealed partial class nonTerminalId : global::System.IEquatable<Vallavan.Syntax.Parser.nonTerminalId>, global::System.Collections.IStructuralEquatable, global::System.IComparable<Vallavan.Syntax.Parser.nonTerminalId>, global::System.IComparable, global::System.Collections.IStructuralComparable
        {
            /// <summary>
            /// IfCondition case, tag 202. The getter neither allocates nor checks anything; it
            /// returns whatever the _unique_NONTERM_IfCondition field holds, so two reads give the
            /// same reference as long as that field is not reassigned.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.UnionCase, 202)]
            public static Vallavan.Syntax.Parser.nonTerminalId NONTERM_IfCondition => _unique_NONTERM_IfCondition;

            /// <summary>
            /// True for any instance whose Tag is 202, not only for the exact object from
            /// NONTERM_IfCondition. A NONTERM_IfConditionOrNothing value (tag 203) gives false
            /// here.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public bool IsNONTERM_IfCondition => Tag == 202;

            /// <summary>
            /// The second attribute argument is the index F# reflection reads as this case's tag.
            /// It has to match the 203 tested by IsNONTERM_IfConditionOrNothing, or
            /// reflection-based code and the Is check would name different cases.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.UnionCase, 203)]
            public static Vallavan.Syntax.Parser.nonTerminalId NONTERM_IfConditionOrNothing => _unique_NONTERM_IfConditionOrNothing;

            /// <summary>
            /// Compares Tag with 203 by value. Reading it through a null reference throws
            /// NullReferenceException before any comparison runs, so a missing nonTerminalId is
            /// never reported as simply false.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public bool IsNONTERM_IfConditionOrNothing => Tag == 203;

            /// <summary>
            /// Conditions case, tag 204, read from its stored field like every other case in this
            /// file, so repeated reads share one object rather than building a new one.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.UnionCase, 204)]
            public static Vallavan.Syntax.Parser.nonTerminalId NONTERM_Conditions => _unique_NONTERM_Conditions;

            /// <summary>
            /// Example: for a value whose Tag is 204 this is true, while IsNONTERM_Condition (206)
            /// and every other Is property here is false, because each one compares against its own
            /// distinct constant.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public bool IsNONTERM_Conditions => Tag == 204;

            /// <summary>
            /// ConditionCommaList, tag 205. Renumbering a case means editing both this attribute
            /// and the constant in its Is check. If they drift apart, IsNONTERM_ConditionCommaList
            /// and F# reflection would disagree about which case a value is.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.UnionCase, 205)]
            public static Vallavan.Syntax.Parser.nonTerminalId NONTERM_ConditionCommaList => _unique_NONTERM_ConditionCommaList;

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public bool IsNONTERM_ConditionCommaList => Tag == 205;

            /// <summary>
            /// Condition, tag 206. It sits between ConditionCommaList (205) and ConditionExpression
            /// (207), and the tags in this file run without gaps from 202 to 227.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.UnionCase, 206)]
            public static Vallavan.Syntax.Parser.nonTerminalId NONTERM_Condition => _unique_NONTERM_Condition;

            /// <summary>
            /// Only an exact match on 206 counts. There is no range test, so the neighbouring tags
            /// 205 and 207 both give false.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public bool IsNONTERM_Condition => Tag == 206;

            /// <summary>
            /// ConditionExpression, tag 207, returned from its stored field.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.UnionCase, 207)]
            public static Vallavan.Syntax.Parser.nonTerminalId NONTERM_ConditionExpression => _unique_NONTERM_ConditionExpression;

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public bool IsNONTERM_ConditionExpression => Tag == 207;

            /// <summary>
            /// FilterExpression, tag 208. DebuggerBrowsable(Never) keeps these properties out of
            /// debugger variable windows, so inspect Tag to see which case a value holds.
            /// DebuggerNonUserCode lets Just My Code step over the getters.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.UnionCase, 208)]
            public static Vallavan.Syntax.Parser.nonTerminalId NONTERM_FilterExpression => _unique_NONTERM_FilterExpression;

            /// <summary>
            /// Example: a value with Tag 208 makes this true and IsNONTERM_ScopeDotExpression (209)
            /// false.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public bool IsNONTERM_FilterExpression => Tag == 208;

            /// <summary>
            /// ScopeDotExpression, tag 209, read from the _unique_NONTERM_ScopeDotExpression field.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.UnionCase, 209)]
            public static Vallavan.Syntax.Parser.nonTerminalId NONTERM_ScopeDotExpression => _unique_NONTERM_ScopeDotExpression;

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public bool IsNONTERM_ScopeDotExpression => Tag == 209;

            /// <summary>
            /// AtomicFilterValue, tag 210.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.UnionCase, 210)]
            public static Vallavan.Syntax.Parser.nonTerminalId NONTERM_AtomicFilterValue => _unique_NONTERM_AtomicFilterValue;

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public bool IsNONTERM_AtomicFilterValue => Tag == 210;

            /// <summary>
            /// UnaryFilterOperator, tag 211. It shares no tag with the
            /// CompositeBinaryFilterOperator or SimpleBinaryFilterOperator cases that follow, so
            /// each can be tested on its own.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.UnionCase, 211)]
            public static Vallavan.Syntax.Parser.nonTerminalId NONTERM_UnaryFilterOperator => _unique_NONTERM_UnaryFilterOperator;

            /// <summary>
            /// A plain integer comparison on Tag. It has no side effects and gives the same answer
            /// each time for the same instance.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public bool IsNONTERM_UnaryFilterOperator => Tag == 211;

            /// <summary>
            /// CompositeBinaryFilterOperator, tag 212.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.UnionCase, 212)]
            public static Vallavan.Syntax.Parser.nonTerminalId NONTERM_CompositeBinaryFilterOperator => _unique_NONTERM_CompositeBinaryFilterOperator;

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public bool IsNONTERM_CompositeBinaryFilterOperator => Tag == 212;

            /// <summary>
            /// SimpleBinaryFilterOperator, tag 213, one past the composite operator case.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.UnionCase, 213)]
            public static Vallavan.Syntax.Parser.nonTerminalId NONTERM_SimpleBinaryFilterOperator => _unique_NONTERM_SimpleBinaryFilterOperator;

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public bool IsNONTERM_SimpleBinaryFilterOperator => Tag == 213;

            /// <summary>
            /// Filters, tag 214.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.UnionCase, 214)]
            public static Vallavan.Syntax.Parser.nonTerminalId NONTERM_Filters => _unique_NONTERM_Filters;

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public bool IsNONTERM_Filters => Tag == 214;

            /// <summary>
            /// CalcFormula, tag 215, followed directly by Negated (216) and CalcMethod (217).
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.UnionCase, 215)]
            public static Vallavan.Syntax.Parser.nonTerminalId NONTERM_CalcFormula => _unique_NONTERM_CalcFormula;

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public bool IsNONTERM_CalcFormula => Tag == 215;

            /// <summary>
            /// Negated, tag 216. The getter returns the stored instance without checking it, so if
            /// that field is null, callers receive null.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.UnionCase, 216)]
            public static Vallavan.Syntax.Parser.nonTerminalId NONTERM_Negated => _unique_NONTERM_Negated;

            /// <summary>
            /// Example: for the instance from NONTERM_Negated, Tag is 216, so this is true, while
            /// IsNONTERM_CalcFormula (215) and IsNONTERM_CalcMethod (217) are false.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public bool IsNONTERM_Negated => Tag == 216;

            /// <summary>
            /// CalcMethod, tag 217.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.UnionCase, 217)]
            public static Vallavan.Syntax.Parser.nonTerminalId NONTERM_CalcMethod => _unique_NONTERM_CalcMethod;

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public bool IsNONTERM_CalcMethod => Tag == 217;

            /// <summary>
            /// DotAnyIdentifierOpt, tag 218, the last case in this file before the block and
            /// statement cases begin at 219.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.UnionCase, 218)]
            public static Vallavan.Syntax.Parser.nonTerminalId NONTERM_DotAnyIdentifierOpt => _unique_NONTERM_DotAnyIdentifierOpt;

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public bool IsNONTERM_DotAnyIdentifierOpt => Tag == 218;

            /// <summary>
            /// Block, tag 219.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.UnionCase, 219)]
            public static Vallavan.Syntax.Parser.nonTerminalId NONTERM_Block => _unique_NONTERM_Block;

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public bool IsNONTERM_Block => Tag == 219;

            /// <summary>
            /// Statements, tag 220. It is a separate case from Statement (221), so each needs its
            /// own Is test.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.UnionCase, 220)]
            public static Vallavan.Syntax.Parser.nonTerminalId NONTERM_Statements => _unique_NONTERM_Statements;

            /// <summary>
            /// Example: a value from NONTERM_Statement carries Tag 221, so this returns false for
            /// it even though the two names differ only by a trailing s.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public bool IsNONTERM_Statements => Tag == 220;

            /// <summary>
            /// Statement, tag 221.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.UnionCase, 221)]
            public static Vallavan.Syntax.Parser.nonTerminalId NONTERM_Statement => _unique_NONTERM_Statement;

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public bool IsNONTERM_Statement => Tag == 221;

            /// <summary>
            /// ForDirection, tag 222.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.UnionCase, 222)]
            public static Vallavan.Syntax.Parser.nonTerminalId NONTERM_ForDirection => _unique_NONTERM_ForDirection;

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public bool IsNONTERM_ForDirection => Tag == 222;

            /// <summary>
            /// Case, tag 223. It is followed by CaseSeq (224) and CaseElse (225), and each has its
            /// own tag and Is property.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.UnionCase, 223)]
            public static Vallavan.Syntax.Parser.nonTerminalId NONTERM_Case => _unique_NONTERM_Case;

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public bool IsNONTERM_Case => Tag == 223;

            /// <summary>
            /// CaseSeq, tag 224.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.UnionCase, 224)]
            public static Vallavan.Syntax.Parser.nonTerminalId NONTERM_CaseSeq => _unique_NONTERM_CaseSeq;

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public bool IsNONTERM_CaseSeq => Tag == 224;

            /// <summary>
            /// CaseElse, tag 225.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.UnionCase, 225)]
            public static Vallavan.Syntax.Parser.nonTerminalId NONTERM_CaseElse => _unique_NONTERM_CaseElse;

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public bool IsNONTERM_CaseElse => Tag == 225;

            /// <summary>
            /// AssignOp, tag 226. IsNONTERM_AssignOp is the last Is property in this file.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.UnionCase, 226)]
            public static Vallavan.Syntax.Parser.nonTerminalId NONTERM_AssignOp => _unique_NONTERM_AssignOp;

            /// <summary>
            /// Example: a value with Tag 226 gives true, while one from NONTERM_Exp (227) gives
            /// false.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public bool IsNONTERM_AssignOp => Tag == 226;

            /// <summary>
            /// Exp, tag 227, the highest case number in this file. Like the others it returns its
            /// stored field's instance.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.UnionCase, 227)]
            public static Vallavan.Syntax.Parser.nonTerminalId NONTERM_Exp => _unique_NONTERM_Exp;
        }
    }
}
