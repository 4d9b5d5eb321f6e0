/*
 * Merges hover results that were already folded over a node's children into one result for the
 * parent node. Each method reads the Result of the Folded values it receives and returns the first
 * one that IsSome, in a fixed priority order, or else the last candidate, which may itself be
 * ValueNone. The searching happens when each Folded value is built; these methods only choose
 * between its outcomes. They share no state, so call order does not matter.
 */
using Vallavan.Syntax;

namespace Vallavan.Semantics.PrismPath;

using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Folder;
using Vallavan.Syntax;
using Vallavan.Workspace;

public static partial class PrismPathHelpers
{

    /// <summary>
    /// Priority is property, then layout, then actions, then section. For example, if the property
    /// result is empty, layout is absent and actions holds a path, the actions path is returned.
    /// </summary>
    private static FSharpValueOption<NodePath> findHoveredPageExtension(NodePath ctx, Folded<Property, FSharpValueOption<NodePath>> pacc, FSharpOption<Folded<PageExtensionLayout, FSharpValueOption<NodePath>>> pelacc, FSharpOption<Folded<PageExtensionActions, FSharpValueOption<NodePath>>> peaacc, Folded<System.Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, FSharpValueOption<NodePath>> cacc, Identifier keywordId, ImmutableArray<Position> p)
    {
        var propertyResult = pacc.Result;
        var afterLayout = propertyResult;
        // An F# None option arrives in C# as null, so a missing layout keeps the property result
        // unchanged.
        if (pelacc != null)
        {
            var layoutResult = pelacc.Value.Result;
            // The layout result replaces the property result only when the property result is
            // empty, so a property hit always wins.
            if (!propertyResult.IsSome) { afterLayout = layoutResult; }
        }
        var afterActions = afterLayout;
        if (peaacc != null)
        {
            var actionsResult = peaacc.Value.Result;
            // The same fallback applies again: actions count only if neither the property nor the
            // layout gave a path.
            if (!afterLayout.IsSome) { afterActions = actionsResult; }
        }
        var sectionResult = cacc.Result;
        // The section result is the final fallback and is returned as it is, even when it is
        // ValueNone.
        if (afterActions.IsSome) { return afterActions; } else { return sectionResult; }
    }

    /// <summary>
    /// Returns the initial value unchanged, so the result is whatever the caller passed in as
    /// initial.
    /// </summary>
    private static FSharpValueOption<NodePath> alwaysInitial(FSharpValueOption<NodePath> initial, NodePath ctx)
    {
        return initial;
    }

    /// <summary>
    /// A single child result has nothing to compete with, so it passes straight through.
    /// </summary>
    private static FSharpValueOption<NodePath> findHoveredConcreteViewChange(NodePath ctx, Folded<ConcreteViewChange, FSharpValueOption<NodePath>> cvcacc, ImmutableArray<Position> p)
    {
        return cvcacc.Result;
    }

    /// <summary>
    /// The optional identifier takes precedence over the view list. If both are empty, the empty
    /// view-list result is returned.
    /// </summary>
    private static FSharpValueOption<NodePath> findHoveredViewExpansion(NodePath ctx, Positioning p, Folded<FSharpOption<Identifier>, FSharpValueOption<NodePath>> idOptacc, Folded<FSharpList<Identifier>, FSharpValueOption<NodePath>> viewacc, Identifier keywordId)
    {
        var a = idOptacc.Result;
        var b = viewacc.Result;
        if (a.IsSome) { return a; } else { return b; }
    }

    /// <summary>
    /// When both hold a path, the single identifier's result wins over the list's result.
    /// </summary>
    private static FSharpValueOption<NodePath> findHoveredViewIds(NodePath ctx, Positioning psng, Folded<Identifier, FSharpValueOption<NodePath>> aidacc, Folded<FSharpList<Identifier>, FSharpValueOption<NodePath>> cidsacc)
    {
        var a = aidacc.Result;
        var b = cidsacc.Result;
        if (a.IsSome) { return a; } else { return b; }
    }

    /// <summary>
    /// This has the same precedence as the view ids: the single identifier first, then the
    /// identifier list.
    /// </summary>
    private static FSharpValueOption<NodePath> findHoveredActionIds(NodePath ctx, Positioning psng, Folded<Identifier, FSharpValueOption<NodePath>> aidacc, Folded<FSharpList<Identifier>, FSharpValueOption<NodePath>> idsacc)
    {
        var a = aidacc.Result;
        var b = idsacc.Result;
        if (a.IsSome) { return a; } else { return b; }
    }

    /// <summary>
    /// When both hold a path, the optional identifier wins over the list of view tuples.
    /// </summary>
    private static FSharpValueOption<NodePath> findHoveredView(NodePath ctx, Positioning p, Folded<Microsoft.FSharp.Core.FSharpOption<Identifier>, FSharpValueOption<NodePath>> idOptacc, Folded<FSharpList<System.Tuple<Identifier, Property, Microsoft.FSharp.Core.FSharpOption<PageExtensionLayout>, ImmutableArray<Position>>>, FSharpValueOption<NodePath>> viewacc, Identifier keywordId)
    {
        var a = idOptacc.Result;
        var b = viewacc.Result;
        if (a.IsSome) { return a; } else { return b; }
    }

    /// <summary>
    /// The first control change has precedence, and the second is used only when the first found
    /// nothing.
    /// </summary>
    private static FSharpValueOption<NodePath> findHoveredControl(NodePath ctx, Folded<ControlChange, FSharpValueOption<NodePath>> cc1acc, Folded<ControlChange, FSharpValueOption<NodePath>> cc2acc)
    {
        var a = cc1acc.Result;
        var b = cc2acc.Result;
        if (a.IsSome) { return a; } else { return b; }
    }

    /// <summary>
    /// This passes through the one folded child result.
    /// </summary>
    private static FSharpValueOption<NodePath> findHoveredConcreteControlChange(NodePath ctx, Folded<ConcreteControlChange, FSharpValueOption<NodePath>> cccacc, ImmutableArray<Position> p)
    {
        return cccacc.Result;
    }

    /// <summary>
    /// This also passes through the one folded child result.
    /// </summary>
    private static FSharpValueOption<NodePath> findHoveredControlChange(NodePath ctx, Folded<ControlChange, FSharpValueOption<NodePath>> ccacc)
    {
        return ccacc.Result;
    }

    /// <summary>
    /// The identifier result comes before the page control result.
    /// </summary>
    private static FSharpValueOption<NodePath> findHoveredControlExpansion(NodePath ctx, Positioning p, Folded<Identifier, FSharpValueOption<NodePath>> aidacc, Folded<PageControl, FSharpValueOption<NodePath>> pcacc)
    {
        var a = aidacc.Result;
        var b = pcacc.Result;
        if (a.IsSome) { return a; } else { return b; }
    }

    /// <summary>
    /// The identifier result wins over the property result whenever it holds a path.
    /// </summary>
    private static FSharpValueOption<NodePath> findHoveredControlProperty(NodePath ctx, Folded<Identifier, FSharpValueOption<NodePath>> aidacc, Folded<Property, FSharpValueOption<NodePath>> pacc)
    {
        var a = aidacc.Result;
        var b = pacc.Result;
        if (a.IsSome) { return a; } else { return b; }
    }

    /// <summary>
    /// This has the same identifier-before-property order as the control property case.
    /// </summary>
    private static FSharpValueOption<NodePath> findHoveredActionProperty(NodePath ctx, Folded<Identifier, FSharpValueOption<NodePath>> aidacc, Folded<Property, FSharpValueOption<NodePath>> pacc)
    {
        var a = aidacc.Result;
        var b = pacc.Result;
        if (a.IsSome) { return a; } else { return b; }
    }

    /// <summary>
    /// When both hold a path, the identifier wins over the property.
    /// </summary>
    private static FSharpValueOption<NodePath> findHoveredProperty(NodePath ctx, Folded<Identifier, FSharpValueOption<NodePath>> idacc, Folded<Property, FSharpValueOption<NodePath>> pacc)
    {
        var a = idacc.Result;
        var b = pacc.Result;
        if (a.IsSome) { return a; } else { return b; }
    }

    /// <summary>
    /// This passes through the one folded child result.
    /// </summary>
    private static FSharpValueOption<NodePath> findHoveredConcreteActionChange(NodePath ctx, Folded<ConcreteActionChange, FSharpValueOption<NodePath>> cacacc, ImmutableArray<Position> p)
    {
        return cacacc.Result;
    }

    /// <summary>
    /// This passes through the one folded child result.
    /// </summary>
    private static FSharpValueOption<NodePath> findHoveredActionChange(NodePath ctx, Folded<ActionChange, FSharpValueOption<NodePath>> acacc)
    {
        return acacc.Result;
    }

    /// <summary>
    /// The first action change result has precedence over the second.
    /// </summary>
    private static FSharpValueOption<NodePath> findHoveredActionChanges(NodePath ctx, Folded<ActionChange, FSharpValueOption<NodePath>> ac1acc, Folded<ActionChange, FSharpValueOption<NodePath>> ac2acc)
    {
        var a = ac1acc.Result;
        var b = ac2acc.Result;
        if (a.IsSome) { return a; } else { return b; }
    }

    /// <summary>
    /// The identifier result comes before the page action result, which is the fallback even when
    /// empty.
    /// </summary>
    private static FSharpValueOption<NodePath> findHoveredActionStep(NodePath ctx, Positioning p, Folded<Identifier, FSharpValueOption<NodePath>> aidacc, Folded<PageAction, FSharpValueOption<NodePath>> paacc)
    {
        var a = aidacc.Result;
        var b = paacc.Result;
        if (a.IsSome) { return a; } else { return b; }
    }
}
