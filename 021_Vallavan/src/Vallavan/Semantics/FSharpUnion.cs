/*
 * Converts symbol nodes of each declaration kind into the matching Link union case, and splits a
 * CodeUsageFlags value into its single defined flags. Most conversions take the node's Identifier
 * through AbstractDeclarationSymbolNode or IDeclarationSymbolNode and wrap it in one Link case. A
 * few read another member instead, and a few fill the extra case fields with ValueNone or
 * CodeUsageFlags.None. The conversions keep no state. CodeUsageFlagsModule.enumerate chains two
 * predicate objects: a shared one that drops None, and one made per call that holds the input
 * flags.
 */
using System;
using System.Collections.Generic;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Vallavan.Index.Symbol;
using Vallavan.Syntax;

namespace Vallavan.Semantics
{
    /// <summary>
    /// AutoOpen makes these functions visible to F# code once the enclosing namespace is opened,
    /// without naming the module.
    /// </summary>
    [global::Microsoft.FSharp.Core.AutoOpenAttribute]
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Module)]
    public static class Typex_SymbolNodes_Link
    {
        /// <summary>
        /// The procedure link gets no secondary identifier and CodeUsageFlags.None; this function
        /// never sets either field.
        /// </summary>
        [Microsoft.FSharp.Core.CompilationArgumentCounts(new int[] { 1, 0 })]
        public static global::Vallavan.Semantics.Link ToProcedureLink<c>(ProcedureSymbolNode<c> a)
        {
            return Link.NewProcedureLink(((AbstractDeclarationSymbolNode<c>)(a)).Identifier, FSharpValueOption<Identifier>.ValueNone, CodeUsageFlags.None);
        }
        [Microsoft.FSharp.Core.CompilationArgumentCounts(new int[] { 1, 0 })]
        public static global::Vallavan.Semantics.Link ToEventLink<c>(EventSymbolNode<c> a)
        {
            return Link.NewEventLink(((AbstractDeclarationSymbolNode<c>)(a)).Identifier);
        }
        [Microsoft.FSharp.Core.CompilationArgumentCounts(new int[] { 1, 0 })]
        public static global::Vallavan.Semantics.Link ToParameterLink<c>(ParameterSymbolNode<c> a)
        {
            return Link.NewParameterLink(((AbstractDeclarationSymbolNode<c>)(a)).Identifier);
        }
        [Microsoft.FSharp.Core.CompilationArgumentCounts(new int[] { 1, 0 })]
        public static global::Vallavan.Semantics.Link ToVariableLink<c>(VariableSymbolNode<c> a)
        {
            return Link.NewVariableLink(((AbstractDeclarationSymbolNode<c>)(a)).Identifier);
        }
        /// <summary>
        /// The identifier is taken from the node's Annotation rather than from the declaration
        /// base.
        /// </summary>
        [Microsoft.FSharp.Core.CompilationArgumentCounts(new int[] { 1, 0 })]
        public static global::Vallavan.Semantics.Link ToAnnotationLink<c>(AnnotationSymbolNode<c> a)
        {
            global::Vallavan.Syntax.Annotation b = a.Annotation;
            return Link.NewAnnotationLink(((Annotation)(b)).Identifier);
        }
        [Microsoft.FSharp.Core.CompilationArgumentCounts(new int[] { 1, 0 })]
        public static global::Vallavan.Semantics.Link ToTriggerLink<c>(TriggerSymbolNode<c> a)
        {
            return Link.NewTriggerLink(((AbstractDeclarationSymbolNode<c>)(a)).Identifier, FSharpValueOption<Identifier>.ValueNone, CodeUsageFlags.None);
        }
        /// <summary>
        /// Fields are linked by the Identifier inside NativeId, so only the name part of the typed
        /// identifier enters the link.
        /// </summary>
        [Microsoft.FSharp.Core.CompilationArgumentCounts(new int[] { 1, 0 })]
        public static global::Vallavan.Semantics.Link ToFieldLink<c>(FieldSymbolNode<c> a)
        {
            global::Vallavan.Syntax.TypedIdentifier b = a.NativeId;
            return Link.NewFieldLink(((TypedIdentifier)(b)).Identifier);
        }
        /// <summary>
        /// No identifier is taken here; the SystemField value itself becomes the payload of the
        /// case.
        /// </summary>
        [Microsoft.FSharp.Core.CompilationArgumentCounts(new int[] { 1, 0 })]
        public static global::Vallavan.Semantics.Link ToSystemFieldLink<c>(SystemFieldSymbolNode<c> a)
        {
            return Link.NewSystemFieldLink(a.SystemField);
        }
        [Microsoft.FSharp.Core.CompilationArgumentCounts(new int[] { 1, 0 })]
        public static global::Vallavan.Semantics.Link ToFieldGroupLink<c>(FieldGroupSymbolNode<c> a)
        {
            return Link.NewFieldGroupLink(((AbstractDeclarationSymbolNode<c>)(a)).Identifier);
        }
        /// <summary>
        /// The secondary identifier comes in as a reference option, where null means None, and is
        /// changed to a value option: Some id becomes ValueSome id, and null becomes ValueNone.
        /// </summary>
        [Microsoft.FSharp.Core.CompilationArgumentCounts(new int[] { 1, 1 })]
        public static global::Vallavan.Semantics.Link ToPropertyLink<c>(PropertySymbolNode<c> @this, FSharpOption<Identifier> secondaryIdOpt)
        {
            Identifier b = ((AbstractDeclarationSymbolNode<c>)(@this)).Identifier;
            return Link.NewPropertyLink(((Identifier)(b)), ((FSharpOption<Identifier>)(secondaryIdOpt))!=null?Microsoft.FSharp.Core.FSharpValueOption<Identifier>.NewValueSome(((FSharpOption<Identifier>)(secondaryIdOpt)).Value):Microsoft.FSharp.Core.FSharpValueOption<Identifier>.ValueNone);
        }
        [Microsoft.FSharp.Core.CompilationArgumentCounts(new int[] { 1, 0 })]
        public static global::Vallavan.Semantics.Link ToKeyLink<c>(KeySymbolNode<c> a)
        {
            return Link.NewKeyLink(((AbstractDeclarationSymbolNode<c>)(a)).Identifier);
        }
        /// <summary>
        /// The second field of the report column case is always ValueNone from here.
        /// </summary>
        [Microsoft.FSharp.Core.CompilationArgumentCounts(new int[] { 1, 0 })]
        public static global::Vallavan.Semantics.Link ToReportColumnLink<c>(ReportColumnSymbolNode<c> a)
        {
            return Link.NewReportColumnLink(((AbstractDeclarationSymbolNode<c>)(a)).Identifier, FSharpValueOption<Identifier>.ValueNone);
        }
        [Microsoft.FSharp.Core.CompilationArgumentCounts(new int[] { 1, 0 })]
        public static global::Vallavan.Semantics.Link ToReportDataItemLink<c>(ReportDataItemSymbolNode<c> a)
        {
            return Link.NewReportDataItemLink(((AbstractDeclarationSymbolNode<c>)(a)).Identifier);
        }
        [Microsoft.FSharp.Core.CompilationArgumentCounts(new int[] { 1, 0 })]
        public static global::Vallavan.Semantics.Link ToReportLayoutLink<c>(ReportLayoutSymbolNode<c> a)
        {
            return Link.NewReportLayoutLink(((AbstractDeclarationSymbolNode<c>)(a)).Identifier);
        }
        [Microsoft.FSharp.Core.CompilationArgumentCounts(new int[] { 1, 0 })]
        public static global::Vallavan.Semantics.Link ToReportLabelLink<c>(ReportLabelSymbolNode<c> a)
        {
            return Link.NewReportLabelLink(((AbstractDeclarationSymbolNode<c>)(a)).Identifier);
        }
        [Microsoft.FSharp.Core.CompilationArgumentCounts(new int[] { 1, 0 })]
        public static global::Vallavan.Semantics.Link ToQueryDataItemLink<c>(QueryDataItemSymbolNode<c> a)
        {
            return Link.NewQueryDataItemLink(((AbstractDeclarationSymbolNode<c>)(a)).Identifier);
        }
        [Microsoft.FSharp.Core.CompilationArgumentCounts(new int[] { 1, 0 })]
        public static global::Vallavan.Semantics.Link ToQueryColumnLink<c>(QueryColumnSymbolNode<c> a)
        {
            return Link.NewQueryColumnLink(((AbstractDeclarationSymbolNode<c>)(a)).Identifier);
        }
        [Microsoft.FSharp.Core.CompilationArgumentCounts(new int[] { 1, 0 })]
        public static global::Vallavan.Semantics.Link ToQueryFilterLink<c>(QueryFilterSymbolNode<c> a)
        {
            return Link.NewQueryFilterLink(((AbstractDeclarationSymbolNode<c>)(a)).Identifier);
        }
        [Microsoft.FSharp.Core.CompilationArgumentCounts(new int[] { 1, 0 })]
        public static global::Vallavan.Semantics.Link ToXmlPortTableElementLink<c>(XmlPortTableElementSymbolNode<c> a)
        {
            return Link.NewXmlPortTableElementLink(((AbstractDeclarationSymbolNode<c>)(a)).Identifier);
        }
        [Microsoft.FSharp.Core.CompilationArgumentCounts(new int[] { 1, 0 })]
        public static global::Vallavan.Semantics.Link ToXmlPortFieldAttributeLink<c>(XmlPortFieldAttributeSymbolNode<c> a)
        {
            return Link.NewXmlPortFieldAttributeLink(((AbstractDeclarationSymbolNode<c>)(a)).Identifier);
        }
        [Microsoft.FSharp.Core.CompilationArgumentCounts(new int[] { 1, 0 })]
        public static global::Vallavan.Semantics.Link ToXmlPortTextAttributeLink<c>(XmlPortTextAttributeSymbolNode<c> a)
        {
            return Link.NewXmlPortTextAttributeLink(((AbstractDeclarationSymbolNode<c>)(a)).Identifier);
        }
        [Microsoft.FSharp.Core.CompilationArgumentCounts(new int[] { 1, 0 })]
        public static global::Vallavan.Semantics.Link ToXmlPortFieldElementLink<c>(XmlPortFieldElementSymbolNode<c> a)
        {
            return Link.NewXmlPortFieldElementLink(((AbstractDeclarationSymbolNode<c>)(a)).Identifier);
        }
        [Microsoft.FSharp.Core.CompilationArgumentCounts(new int[] { 1, 0 })]
        public static global::Vallavan.Semantics.Link ToXmlPortTextElementLink<c>(XmlPortTextElementSymbolNode<c> a)
        {
            return Link.NewXmlPortTextElementLink(((AbstractDeclarationSymbolNode<c>)(a)).Identifier);
        }
        /// <summary>
        /// Page controls are reached through the IDeclarationSymbolNode interface rather than the
        /// abstract base. innerId is changed from a reference option to a value option in the same
        /// way as in ToPropertyLink.
        /// </summary>
        [Microsoft.FSharp.Core.CompilationArgumentCounts(new int[] { 1, 1 })]
        public static global::Vallavan.Semantics.Link ToPageControlLink<c>(IPageControlSymbolNode<c> @this, FSharpOption<Identifier> innerId)
        {
            Identifier b = ((IDeclarationSymbolNode<c>)(@this)).Identifier;
            return Link.NewPageControlLink(((Identifier)(b)), ((FSharpOption<Identifier>)(innerId))!=null?Microsoft.FSharp.Core.FSharpValueOption<Identifier>.NewValueSome(((FSharpOption<Identifier>)(innerId)).Value):Microsoft.FSharp.Core.FSharpValueOption<Identifier>.ValueNone);
        }
        /// <summary>
        /// Page actions also take their Identifier through IDeclarationSymbolNode.
        /// </summary>
        [Microsoft.FSharp.Core.CompilationArgumentCounts(new int[] { 1, 0 })]
        public static global::Vallavan.Semantics.Link ToPageActionLink<c>(IPageActionSymbolNode<c> a)
        {
            return Link.NewPageActionLink(((IDeclarationSymbolNode<c>)(a)).Identifier);
        }
    }
    /// <summary>
    /// RequireQualifiedAccess means F# callers must qualify enumerate with the module name.
    /// </summary>
    [Microsoft.FSharp.Core.RequireQualifiedAccess]
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Module)]
    public static class CodeUsageFlagsModule
    {
        /// <summary>
        /// Yields each defined member except None whose bits are all set in codeUsageFlags, in the
        /// order Enum.GetValues returns them. An input that combines two single flags yields those
        /// two flags. A defined member that is itself a combination is also yielded if all its bits
        /// are present. Enum.GetValues runs when enumerate is called, while both filters run lazily
        /// as the sequence is enumerated.
        /// </summary>
        public static IEnumerable<CodeUsageFlags> enumerate(CodeUsageFlags codeUsageFlags)
        {
            CodeUsageFlags[] a = Enum.GetValues<CodeUsageFlags>();
            // The inner filter removes None first, and the outer filter then applies HasFlag
            // against the captured input.
            return SeqModule.Filter<CodeUsageFlags>((FSharpFunc<CodeUsageFlags, bool>)(new FlagFilter(codeUsageFlags)), SeqModule.Filter<CodeUsageFlags>((FSharpFunc<CodeUsageFlags, bool>)(NotNoneFilter.Instance), (IEnumerable<CodeUsageFlags>)(a)));
        }
        /// <summary>
        /// This predicate holds no state, so one shared Instance serves every call.
        /// </summary>
        [Serializable]
        internal sealed class NotNoneFilter : FSharpFunc<CodeUsageFlags, bool>
        {
            [System.Diagnostics.DebuggerNonUserCode]
            internal NotNoneFilter() { }
            public override bool Invoke(CodeUsageFlags x)
            {
                return (x) != (CodeUsageFlags.None);
            }
            /// <summary>
            /// Created once when the class is initialized and reused by every enumerate call.
            /// </summary>
            internal static readonly CodeUsageFlagsModule.NotNoneFilter Instance = new CodeUsageFlagsModule.NotNoneFilter();
        }
        /// <summary>
        /// Holds the input flags in a field, so each Invoke tests one candidate against the same
        /// value.
        /// </summary>
        [Serializable]
        internal sealed class FlagFilter : FSharpFunc<CodeUsageFlags, bool>
        {
            public CodeUsageFlags codeUsageFlags;
            [System.Diagnostics.DebuggerNonUserCode]
            internal FlagFilter(CodeUsageFlags codeUsageFlags) { this.codeUsageFlags = codeUsageFlags; }
            public override bool Invoke(CodeUsageFlags flag)
            {
                // HasFlag is true when every bit of flag is also set in codeUsageFlags. The
                // candidate is boxed to Enum so it can be passed to HasFlag.
                return codeUsageFlags.HasFlag((Enum)(object)(flag));
            }
        }
    }
}
