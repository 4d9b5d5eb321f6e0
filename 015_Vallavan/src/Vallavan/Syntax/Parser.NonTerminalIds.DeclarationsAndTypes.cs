/*
 * Exposes the parser's nonTerminalId union cases numbered 152 through 176, which cover local
 * variable and parameter declarations, optional return types, type definitions and several
 * comma-separated list forms. Each case has a static getter that returns the value already held in
 * a matching _unique_ field, so no new instance is built on each read and callers get the same
 * reference back each time. Most cases also have an IsX property that compares the instance's Tag
 * with the number that the getter's CompilationMapping attribute records. For each case those two
 * numbers must stay equal, because F# reflection reads the attribute while the IsX checks read
 * Tag.
 */
using System;
using System.Collections;
using System.Diagnostics;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax
{
    public static partial class Parser
    {
        public sealed partial class nonTerminalId : IEquatable<nonTerminalId>, IComparable<nonTerminalId>, IComparable, IStructuralEquatable, IStructuralComparable
        {
            /// <summary>
            /// DebuggerBrowsable with Never keeps this static accessor out of debugger variable
            /// windows, and DebuggerNonUserCode lets Just My Code step over it.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public static nonTerminalId NONTERM_LocalVariableDeclarations
            {
                // UnionCase with 152 marks this getter as union case 152 for F# reflection, and
                // IsNONTERM_LocalVariableDeclarations below tests Tag against the same 152.
                [CompilationMapping(SourceConstructFlags.UnionCase, 152)]
                [DebuggerNonUserCode]
                get { return _unique_NONTERM_LocalVariableDeclarations; }
            }

            /// <summary>
            /// Use this instead of a reference comparison when the value may come from somewhere
            /// other than the static accessor.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool IsNONTERM_LocalVariableDeclarations
            {
                // Returns true only for Tag 152; every other tag, including the neighbouring 153,
                // gives false.
                [DebuggerNonUserCode]
                get { return Tag == 152; }
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public static nonTerminalId NONTERM_LocalVariableDeclSeq
            {
                // Case index 153 follows 152 directly, and IsNONTERM_LocalVariableDeclSeq checks
                // the same number.
                [CompilationMapping(SourceConstructFlags.UnionCase, 153)]
                [DebuggerNonUserCode]
                get { return _unique_NONTERM_LocalVariableDeclSeq; }
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool IsNONTERM_LocalVariableDeclSeq
            {
                // Returns true only when Tag is 153; any other tag gives false.
                [DebuggerNonUserCode]
                get { return Tag == 153; }
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public static nonTerminalId NONTERM_LocalVariableDecl
            {
                // Recorded as union case 154, the number that IsNONTERM_LocalVariableDecl compares
                // Tag against.
                [CompilationMapping(SourceConstructFlags.UnionCase, 154)]
                [DebuggerNonUserCode]
                get { return _unique_NONTERM_LocalVariableDecl; }
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool IsNONTERM_LocalVariableDecl
            {
                // Returns true only for Tag 154. If the attribute index above changed, this
                // literal would have to change with it, or the check would stop matching its own
                // case.
                [DebuggerNonUserCode]
                get { return Tag == 154; }
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public static nonTerminalId NONTERM_ParameterDeclSeq
            {
                // Union case 155, the first of the parameter-related cases, which run through 158.
                [CompilationMapping(SourceConstructFlags.UnionCase, 155)]
                [DebuggerNonUserCode]
                get { return _unique_NONTERM_ParameterDeclSeq; }
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool IsNONTERM_ParameterDeclSeq
            {
                // Returns true only when Tag equals 155.
                [DebuggerNonUserCode]
                get { return Tag == 155; }
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public static nonTerminalId NONTERM_ParameterEvaluationDeclarationIdentifierCommaList
            {
                // Recorded as case 156; the getter only reads its _unique_ field and builds
                // nothing.
                [CompilationMapping(SourceConstructFlags.UnionCase, 156)]
                [DebuggerNonUserCode]
                get { return _unique_NONTERM_ParameterEvaluationDeclarationIdentifierCommaList; }
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool IsNONTERM_ParameterEvaluationDeclarationIdentifierCommaList
            {
                // Returns true only for Tag 156; the length of the name has no effect on the test,
                // which is a single integer comparison.
                [DebuggerNonUserCode]
                get { return Tag == 156; }
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public static nonTerminalId NONTERM_ParameterDecl
            {
                // Case 157, matched by IsNONTERM_ParameterDecl below.
                [CompilationMapping(SourceConstructFlags.UnionCase, 157)]
                [DebuggerNonUserCode]
                get { return _unique_NONTERM_ParameterDecl; }
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool IsNONTERM_ParameterDecl
            {
                // Returns true only when Tag is 157.
                [DebuggerNonUserCode]
                get { return Tag == 157; }
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public static nonTerminalId NONTERM_ParameterEvaluation
            {
                // Case 158 closes the run of parameter cases that starts at 155.
                [CompilationMapping(SourceConstructFlags.UnionCase, 158)]
                [DebuggerNonUserCode]
                get { return _unique_NONTERM_ParameterEvaluation; }
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool IsNONTERM_ParameterEvaluation
            {
                // Returns true only for Tag 158.
                [DebuggerNonUserCode]
                get { return Tag == 158; }
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public static nonTerminalId NONTERM_ReturnTypeOpt
            {
                // Case 159, checked by IsNONTERM_ReturnTypeOpt below.
                [CompilationMapping(SourceConstructFlags.UnionCase, 159)]
                [DebuggerNonUserCode]
                get { return _unique_NONTERM_ReturnTypeOpt; }
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool IsNONTERM_ReturnTypeOpt
            {
                // Returns true only when Tag equals 159; any other value gives false.
                [DebuggerNonUserCode]
                get { return Tag == 159; }
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public static nonTerminalId NONTERM_TypeDefinition
            {
                // Case 160; the getter hands back the value held in
                // _unique_NONTERM_TypeDefinition.
                [CompilationMapping(SourceConstructFlags.UnionCase, 160)]
                [DebuggerNonUserCode]
                get { return _unique_NONTERM_TypeDefinition; }
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool IsNONTERM_TypeDefinition
            {
                // Returns true only for Tag 160.
                [DebuggerNonUserCode]
                get { return Tag == 160; }
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public static nonTerminalId NONTERM_TemporaryOrNothing
            {
                // Case 161, the number the matching Is property below tests against.
                [CompilationMapping(SourceConstructFlags.UnionCase, 161)]
                [DebuggerNonUserCode]
                get { return _unique_NONTERM_TemporaryOrNothing; }
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool IsNONTERM_TemporaryOrNothing
            {
                // Returns true only when Tag is 161.
                [DebuggerNonUserCode]
                get { return Tag == 161; }
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public static nonTerminalId NONTERM_StringCommaList
            {
                // Case 162 starts a run of list and identifier cases that continues through 173.
                [CompilationMapping(SourceConstructFlags.UnionCase, 162)]
                [DebuggerNonUserCode]
                get { return _unique_NONTERM_StringCommaList; }
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool IsNONTERM_StringCommaList
            {
                // Returns true only for Tag 162.
                [DebuggerNonUserCode]
                get { return Tag == 162; }
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public static nonTerminalId NONTERM_PropertyCommaSepList
            {
                // Recorded as union case 163.
                [CompilationMapping(SourceConstructFlags.UnionCase, 163)]
                [DebuggerNonUserCode]
                get { return _unique_NONTERM_PropertyCommaSepList; }
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool IsNONTERM_PropertyCommaSepList
            {
                // Returns true only when Tag equals 163.
                [DebuggerNonUserCode]
                get { return Tag == 163; }
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public static nonTerminalId NONTERM_OptionalOptionTypeValueIdentifier
            {
                // Case 164; the next case, 165, is its comma-list form.
                [CompilationMapping(SourceConstructFlags.UnionCase, 164)]
                [DebuggerNonUserCode]
                get { return _unique_NONTERM_OptionalOptionTypeValueIdentifier; }
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool IsNONTERM_OptionalOptionTypeValueIdentifier
            {
                // Returns true only for Tag 164, so a value of case 165 gives false here despite
                // the longer name sharing this prefix.
                [DebuggerNonUserCode]
                get { return Tag == 164; }
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public static nonTerminalId NONTERM_OptionalOptionTypeValueIdentifierCommaList
            {
                // Recorded as union case 165.
                [CompilationMapping(SourceConstructFlags.UnionCase, 165)]
                [DebuggerNonUserCode]
                get { return _unique_NONTERM_OptionalOptionTypeValueIdentifierCommaList; }
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool IsNONTERM_OptionalOptionTypeValueIdentifierCommaList
            {
                // Returns true only when Tag is 165.
                [DebuggerNonUserCode]
                get { return Tag == 165; }
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public static nonTerminalId NONTERM_OptionalOptionPropertyValueIdentifier
            {
                // Case 166, paired with its comma-list form at 167.
                [CompilationMapping(SourceConstructFlags.UnionCase, 166)]
                [DebuggerNonUserCode]
                get { return _unique_NONTERM_OptionalOptionPropertyValueIdentifier; }
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool IsNONTERM_OptionalOptionPropertyValueIdentifier
            {
                // Returns true only for Tag 166.
                [DebuggerNonUserCode]
                get { return Tag == 166; }
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public static nonTerminalId NONTERM_OptionalOptionPropertyValueIdentifierCommaList
            {
                // Recorded as union case 167.
                [CompilationMapping(SourceConstructFlags.UnionCase, 167)]
                [DebuggerNonUserCode]
                get { return _unique_NONTERM_OptionalOptionPropertyValueIdentifierCommaList; }
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool IsNONTERM_OptionalOptionPropertyValueIdentifierCommaList
            {
                // Returns true only when Tag equals 167.
                [DebuggerNonUserCode]
                get { return Tag == 167; }
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public static nonTerminalId NONTERM_AnyIdentifierEqualsStringCommaList
            {
                // Case 168; here the list case comes before its single-item case, 169, which is
                // the reverse of the order used at 164 and 165.
                [CompilationMapping(SourceConstructFlags.UnionCase, 168)]
                [DebuggerNonUserCode]
                get { return _unique_NONTERM_AnyIdentifierEqualsStringCommaList; }
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool IsNONTERM_AnyIdentifierEqualsStringCommaList
            {
                // Returns true only for Tag 168.
                [DebuggerNonUserCode]
                get { return Tag == 168; }
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public static nonTerminalId NONTERM_AnyIdentifierEqualsString
            {
                // Recorded as union case 169.
                [CompilationMapping(SourceConstructFlags.UnionCase, 169)]
                [DebuggerNonUserCode]
                get { return _unique_NONTERM_AnyIdentifierEqualsString; }
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool IsNONTERM_AnyIdentifierEqualsString
            {
                // Returns true only when Tag is 169.
                [DebuggerNonUserCode]
                get { return Tag == 169; }
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public static nonTerminalId NONTERM_QualifiedNameEqualsQualifiedNameCommaList
            {
                // Case 170, again a list case placed just before its single-item case, 171.
                [CompilationMapping(SourceConstructFlags.UnionCase, 170)]
                [DebuggerNonUserCode]
                get { return _unique_NONTERM_QualifiedNameEqualsQualifiedNameCommaList; }
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool IsNONTERM_QualifiedNameEqualsQualifiedNameCommaList
            {
                // Returns true only for Tag 170.
                [DebuggerNonUserCode]
                get { return Tag == 170; }
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public static nonTerminalId NONTERM_QualifiedNameEqualsQualifiedName
            {
                // Recorded as union case 171.
                [CompilationMapping(SourceConstructFlags.UnionCase, 171)]
                [DebuggerNonUserCode]
                get { return _unique_NONTERM_QualifiedNameEqualsQualifiedName; }
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool IsNONTERM_QualifiedNameEqualsQualifiedName
            {
                // Returns true only when Tag equals 171.
                [DebuggerNonUserCode]
                get { return Tag == 171; }
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public static nonTerminalId NONTERM_IntCommaList
            {
                // Case 172, read from _unique_NONTERM_IntCommaList.
                [CompilationMapping(SourceConstructFlags.UnionCase, 172)]
                [DebuggerNonUserCode]
                get { return _unique_NONTERM_IntCommaList; }
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool IsNONTERM_IntCommaList
            {
                // Returns true only for Tag 172.
                [DebuggerNonUserCode]
                get { return Tag == 172; }
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public static nonTerminalId NONTERM_FiltersPropertyValue
            {
                // Recorded as union case 173.
                [CompilationMapping(SourceConstructFlags.UnionCase, 173)]
                [DebuggerNonUserCode]
                get { return _unique_NONTERM_FiltersPropertyValue; }
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool IsNONTERM_FiltersPropertyValue
            {
                // Returns true only when Tag is 173.
                [DebuggerNonUserCode]
                get { return Tag == 173; }
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public static nonTerminalId NONTERM_QualifiedName
            {
                // Case 174, matched by IsNONTERM_QualifiedName below.
                [CompilationMapping(SourceConstructFlags.UnionCase, 174)]
                [DebuggerNonUserCode]
                get { return _unique_NONTERM_QualifiedName; }
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool IsNONTERM_QualifiedName
            {
                // Returns true only for Tag 174.
                [DebuggerNonUserCode]
                get { return Tag == 174; }
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public static nonTerminalId NONTERM_Reference
            {
                // Case 175; the comma-list case that follows takes 176.
                [CompilationMapping(SourceConstructFlags.UnionCase, 175)]
                [DebuggerNonUserCode]
                get { return _unique_NONTERM_Reference; }
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool IsNONTERM_Reference
            {
                // Returns true only when Tag equals 175.
                [DebuggerNonUserCode]
                get { return Tag == 175; }
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public static nonTerminalId NONTERM_ReferenceCommaList
            {
                // Union case 176, the highest index in this part of the class. Like the others,
                // this getter returns its stored _unique_ value and does no other work.
                [CompilationMapping(SourceConstructFlags.UnionCase, 176)]
                [DebuggerNonUserCode]
                get { return _unique_NONTERM_ReferenceCommaList; }
            }
        }
    }
}
