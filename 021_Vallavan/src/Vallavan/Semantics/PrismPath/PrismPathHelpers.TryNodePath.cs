using System;
using System.Linq;
using System.Reflection;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;
using Vallavan.Workspace;

namespace Vallavan.Semantics.PrismPath;

public static partial class PrismPathHelpers
{
    /// <summary>
    /// The node path of the object whose step names the identifier at the position: every
    /// addressable node of the object is visited in traversal order and the first one whose
    /// identifier spans localKey (NodePathIfInIdentifier) is returned. ValueNone when none does.
    /// </summary>
    internal static FSharpValueOption<NodePath> tryNodePath(int objectSymbol, int localKey, ModuleItem<AlObject> moduleObject)
    {
        foreach (var path in PrismPathResolution.getNodePaths(moduleObject.Item, moduleObject.ModuleId, objectSymbol, FSharpList<SystemField>.Empty))
        {
            if (StepIdentifier(path) is { } id && NodePathIfInIdentifier(localKey, id, path) is { IsSome: true } found)
                return found;
        }
        return FSharpValueOption<NodePath>.ValueNone;
    }

    /// <summary>
    /// The identifier a node path's own step carries: the step's syntax when it is an identifier,
    /// else its Identifier or Name property, else the first identifier of a tuple; null when none.
    /// </summary>
    static Identifier StepIdentifier(NodePath path)
    {
        var step = path.GetType().GetProperty("Item", BindingFlags.Public | BindingFlags.Instance)?.GetValue(path);
        var node = step?.GetType().GetProperty("Node")?.GetValue(step);
        return IdentifierOf(node);
    }

    /// <summary>
    /// Searches the syntax for its identifier: the value itself, its Identifier or Name property,
    /// then (up to three levels down) the elements of a tuple and the Item fields of a union case,
    /// e.g. a procedure declaration's header tuple.
    /// </summary>
    static Identifier IdentifierOf(object node, int depth = 0)
    {
        switch (node)
        {
            case null: return null;
            case Identifier id: return id;
        }
        var type = node.GetType();
        foreach (var name in new[] { "Identifier", "Name" })
            if (type.GetProperty(name)?.GetValue(node) is Identifier named)
                return named;
        if (depth >= 3 || node is string || node is System.Collections.IEnumerable)
            return null;
        if (node is System.Runtime.CompilerServices.ITuple tuple)
            return Enumerable.Range(0, tuple.Length).Select(i => IdentifierOf(tuple[i], depth + 1)).FirstOrDefault(id => id is not null);
        return type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
            .Where(p => p.GetIndexParameters().Length == 0 && (p.Name == "Item" || p.Name.StartsWith("Item", StringComparison.Ordinal) && p.Name.Length > 4 && char.IsDigit(p.Name[4])))
            .OrderBy(p => p.Name, StringComparer.Ordinal)
            .Select(p => IdentifierOf(p.GetValue(node), depth + 1))
            .FirstOrDefault(id => id is not null);
    }
}
