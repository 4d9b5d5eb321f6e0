/*
 * Wraps a list of AnalysisView values in a single-case union struct, so the list travels as its
 * own named type. NewAnalysisViews is the public way to build a value, Item hands the list back
 * unchanged, and Tag is fixed at 0 because there is only one case. NoEquality and NoComparison
 * stop F# code from comparing or equating values of this type.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Vallavan.Syntax
{
    [Serializable]
    [StructLayout(LayoutKind.Sequential, 
                  CharSet = CharSet.Auto)]
    [Struct]
    [NoEquality]
    [NoComparison]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public readonly struct AnalysisViews
    {
        /// <summary>
        /// Private, so code outside the struct builds values through NewAnalysisViews.
        /// </summary>
        private AnalysisViews(FSharpList<AnalysisView> item)
        {
            this.item = item;
        }

        [DebuggerNonUserCode, CompilationMapping(
            SourceConstructFlags.UnionCase, 0)]
        public static AnalysisViews NewAnalysisViews(
            FSharpList<AnalysisView> item)
        {
            return new AnalysisViews(item);
        }
        
        /// <summary>
        /// FSharpList is a reference type, so default(AnalysisViews) leaves this null rather than
        /// holding the empty list, and Item then returns null.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly FSharpList<AnalysisView> item;
        
        [CompilationMapping(
            SourceConstructFlags.Field, 0, 0)]
        [DebuggerNonUserCode]
        public FSharpList<AnalysisView> Item
        {
            [DebuggerNonUserCode]
            get { return this.item; }
        }
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public int Tag
        {
            [DebuggerNonUserCode]
            get
            {
                return 0;
            }
        }
        
        [SpecialName]
        [DebuggerNonUserCode]
        internal object __DebugDisplay()
        {
            // Uses the same structured %A output as ToString, with the 0 flag and .8 precision
            // added for the debugger's one-line display.
            string format = "%+0.8A";
            return ExtraTopLevelOperators
                .PrintFormatToString<FSharpFunc<AnalysisViews, string>>
                (new PrintfFormat<FSharpFunc<AnalysisViews, 
                 string>, Unit, string, string, string>(format))
                 .Invoke(this);
        }
        
        public override string ToString()
        {
            string format = "%+A";
            return ExtraTopLevelOperators
                .PrintFormatToString<FSharpFunc<AnalysisViews, string>>
                (new PrintfFormat<FSharpFunc<AnalysisViews,
                 string>, Unit, string, string, AnalysisViews>(format))
                 .Invoke(this);
        }
    }
}
