/*
 * Builds the curried F# functions that a folder over page extension and page customization syntax
 * calls to combine already folded child results into one sequence of positional nodes. Each Folded
 * argument carries a Result sequence from a child folded earlier, and these functions either pass
 * one such sequence through or concatenate several in a fixed section order. FuncConvert turns C#
 * delegates into FSharpFunc values so the F# side can apply them one argument at a time. No state
 * is kept between calls.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Folder;
using Vallavan.Syntax;

namespace Vallavan.Semantics;

using Nodes = System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>;
using Positions = System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>;
using CodeDeclarations = System.Tuple<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.ProcedureDeclaration, Vallavan.Syntax.EventDeclaration, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>;
using PageCustomizationBody = System.Tuple<Vallavan.Syntax.Property, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.PageExtensionLayout>, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.PageExtensionActions>, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.PageExtensionViews>, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.PageExtensionAnalysisViews>>;
using PageExtensionBody = System.Tuple<Vallavan.Syntax.Property, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.PageExtensionLayout>, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.PageExtensionActions>, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.PageExtensionViews>, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.PageExtensionAnalysisViews>, System.Tuple<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.ProcedureDeclaration, Vallavan.Syntax.EventDeclaration, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>;

internal static partial class SemanticsModule
{
    /// <summary>
    /// Returns a function of the positions whose result is the folded body's node sequence;
    /// context, id, name, object reference and positions do not affect the output, so a page
    /// extension contributes exactly its body's nodes.
    /// </summary>
    private static FSharpFunc<Positions, Nodes> FoldNameNodePathsAndPropertiesPositionsPacc(
        NodePath ctx,
        int id,
        string name,
        ObjectReference oref,
        Folded<PageExtensionBody, Nodes> pebacc) =>
        FuncConvert.FromFunc<Positions, Nodes>(p =>
            pebacc.Result);

    /// <summary>
    /// Curries the five-argument helper above into nested FSharpFunc values; a caller applies
    /// context, id, name, reference and folded body, then positions, in that order.
    /// </summary>
    internal static FSharpFunc<NodePath, FSharpFunc<int, FSharpFunc<string, FSharpFunc<ObjectReference, FSharpFunc<Folded<PageExtensionBody, Nodes>, FSharpFunc<Positions, Nodes>>>>>> FoldPageExtensionPaths() =>
        FuncConvert.FromFunc<NodePath, int, string, ObjectReference, Folded<PageExtensionBody, Nodes>, FSharpFunc<Positions, Nodes>>(
            FoldNameNodePathsAndPropertiesPositionsPacc);

    /// <summary>
    /// The first call fixes properties and the optional layout, actions and views; the returned
    /// function then takes the optional analysis views and the code declarations, so the last two
    /// sections can be supplied in a separate application.
    /// </summary>
    internal static FSharpFunc<FSharpOption<Folded<PageExtensionAnalysisViews, Nodes>>, FSharpFunc<Folded<CodeDeclarations, Nodes>, Nodes>> FoldLayoutActionAndOrViewsAccPvacc(
        NodePath ctx,
        Folded<Property, Nodes> pacc,
        FSharpOption<Folded<PageExtensionLayout, Nodes>> pelaccOpt,
        FSharpOption<Folded<PageExtensionActions, Nodes>> peaaccOpt,
        FSharpOption<Folded<PageExtensionViews, Nodes>> pvaccOpt) =>
        FuncConvert.FromFunc<FSharpOption<Folded<PageExtensionAnalysisViews, Nodes>>, Folded<CodeDeclarations, Nodes>, Nodes>(
            (peavaccOpt, cacc) =>
            {
                // Joined order is properties, layout, actions, views, analysis views, then code
                // declarations. Append is lazy, so no section result is enumerated until the joined
                // sequence is.
                Nodes nodes = pacc.Result;
                // An F# None option arrives in C# as null, so a missing section is skipped rather
                // than dereferenced; with only properties and views present, the result is
                // properties, then views, then code declarations.
                if (pelaccOpt != null)
                    nodes = SeqModule.Append(nodes, pelaccOpt.Value.Result);
                if (peaaccOpt != null)
                    nodes = SeqModule.Append(nodes, peaaccOpt.Value.Result);
                if (pvaccOpt != null)
                    nodes = SeqModule.Append(nodes, pvaccOpt.Value.Result);
                if (peavaccOpt != null)
                    nodes = SeqModule.Append(nodes, peavaccOpt.Value.Result);
                // Code declarations are not wrapped in an option, so their nodes are appended at
                // the end on every call.
                return SeqModule.Append(nodes, cacc.Result);
            });

    /// <summary>
    /// Performs the same join as the function that also takes code declarations, but without that
    /// final section; FoldLayoutActionOrViewsAccPaacc curries it.
    /// </summary>
    private static FSharpFunc<FSharpOption<Folded<PageExtensionAnalysisViews, Nodes>>, Nodes> FoldLayoutActionOrViewsAccAvsacc(
        NodePath ctx,
        Folded<Property, Nodes> pacc,
        FSharpOption<Folded<PageExtensionLayout, Nodes>> pelaccOpt,
        FSharpOption<Folded<PageExtensionActions, Nodes>> peaaccOpt,
        FSharpOption<Folded<PageExtensionViews, Nodes>> pvaccOpt) =>
        FuncConvert.FromFunc<FSharpOption<Folded<PageExtensionAnalysisViews, Nodes>>, Nodes>(avsaccOpt =>
        {
            // Joined order is properties, layout, actions, views, then analysis views, as in the
            // body that also takes code declarations.
            Nodes nodes = pacc.Result;
            if (pelaccOpt != null)
                nodes = SeqModule.Append(nodes, pelaccOpt.Value.Result);
            if (peaaccOpt != null)
                nodes = SeqModule.Append(nodes, peaaccOpt.Value.Result);
            if (pvaccOpt != null)
                nodes = SeqModule.Append(nodes, pvaccOpt.Value.Result);
            // With no analysis views the sequence built so far is returned as is, so a page with
            // only properties yields just the property nodes.
            return avsaccOpt == null
                ? nodes
                : SeqModule.Append(nodes, avsaccOpt.Value.Result);
        });

    /// <summary>
    /// Curries the helper above over its first five arguments, leaving the analysis views option as
    /// the final application.
    /// </summary>
    internal static FSharpFunc<NodePath, FSharpFunc<Folded<Property, Nodes>, FSharpFunc<FSharpOption<Folded<PageExtensionLayout, Nodes>>, FSharpFunc<FSharpOption<Folded<PageExtensionActions, Nodes>>, FSharpFunc<FSharpOption<Folded<PageExtensionViews, Nodes>>, FSharpFunc<FSharpOption<Folded<PageExtensionAnalysisViews, Nodes>>, Nodes>>>>>> FoldLayoutActionOrViewsAccPaacc() =>
        FuncConvert.FromFunc<NodePath, Folded<Property, Nodes>, FSharpOption<Folded<PageExtensionLayout, Nodes>>, FSharpOption<Folded<PageExtensionActions, Nodes>>, FSharpOption<Folded<PageExtensionViews, Nodes>>, FSharpFunc<FSharpOption<Folded<PageExtensionAnalysisViews, Nodes>>, Nodes>>(
            FoldLayoutActionOrViewsAccAvsacc);

    /// <summary>
    /// Returns the customization body's node sequence unchanged for any context, name, reference
    /// and positions, so a page customization contributes exactly its body's nodes; the curried
    /// function is built from one inline lambda rather than a named helper.
    /// </summary>
    internal static FSharpFunc<NodePath, FSharpFunc<string, FSharpFunc<ObjectReference, FSharpFunc<Folded<PageCustomizationBody, Nodes>, FSharpFunc<Positions, Nodes>>>>> FoldPageCustomizationPaths() =>
        FuncConvert.FromFunc<NodePath, string, ObjectReference, Folded<PageCustomizationBody, Nodes>, Positions, Nodes>(
            (ctx, name, oref, cbacc, p) =>
                cbacc.Result);
}
