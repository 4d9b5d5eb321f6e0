/*
 * Defines the three kinds of provenance node and a read-only tree view model built from the
 * workspace's ProvenanceNode. FromDomain matches the node's subtype and recurses into a variable's
 * resolved parts and a property's parts. A variable reference's Value is the concatenated flat
 * text of everything it resolved to. Source flags become short display labels.
 */
namespace Vallavan.Prism.Mvvm.ViewModels.Al.Module;

using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The three node kinds, which set the label layout and colors in the graph view model.
/// </summary>
public enum ProvenanceNodeKind { PropertyValue, VariableRef, Literal }

/// <summary>
/// View model wrapping <see cref="Vallavan.Workspace.ProvenanceNode"/> for
/// UI binding. Mirrors the domain model as a read-only tree.
/// </summary>
public sealed class ProvenanceNodeViewModel
{
    public required ProvenanceNodeKind Kind { get; init; }
    public required string DisplayText { get; init; }
    public required string? SourceLabel { get; init; }
    public required string? Value { get; init; }
    public required IReadOnlyList<ProvenanceNodeViewModel> Children { get; init; }

    /// <summary>
    /// True when the node has at least one child.
    /// </summary>
    public bool HasChildren => Children.Count > 0;

    /// <summary>Only the VariableRef children of this node.</summary>
    public IReadOnlyList<ProvenanceNodeViewModel> VariableRefs =>
        Children.Where(c => c.Kind == ProvenanceNodeKind.VariableRef).ToArray();

    /// <summary>
    /// Stops at the first VariableRef child and builds no array, unlike VariableRefs.
    /// </summary>
    public bool HasVariableRefs => Children.Any(c => c.Kind == ProvenanceNodeKind.VariableRef);

    /// <summary>
    /// Any unrecognized subtype becomes a "?" literal with a null value and no children. Example: a
    /// variable "ver" resolving to literals "1" and ".0" gives DisplayText "$(ver)", Value "1.0"
    /// and two literal children.
    /// </summary>
    public static ProvenanceNodeViewModel FromDomain(global::Vallavan.Workspace.ProvenanceNode node) =>
        node switch
        {
            global::Vallavan.Workspace.ProvenanceNode.Literal lit => new ProvenanceNodeViewModel
            {
                Kind = ProvenanceNodeKind.Literal,
                DisplayText = $"\"{lit.value}\"",
                SourceLabel = null,
                Value = lit.value,
                Children = []
            },

            global::Vallavan.Workspace.ProvenanceNode.VariableRef vr => new ProvenanceNodeViewModel
            {
                Kind = ProvenanceNodeKind.VariableRef,
                DisplayText = $"$({vr.name})",
                SourceLabel = FormatVariableSource(vr.source),
                Value = string.Concat(vr.resolved.Select(ResolvedValue)),
                Children = vr.resolved.Select(FromDomain).ToArray()
            },

            global::Vallavan.Workspace.ProvenanceNode.PropertyValue pv => new ProvenanceNodeViewModel
            {
                Kind = ProvenanceNodeKind.PropertyValue,
                DisplayText = pv.expression,
                SourceLabel = FormatPropertySource(pv.source),
                Value = pv.evaluatedValue,
                Children = pv.parts.Select(FromDomain).ToArray()
            },

            _ => new ProvenanceNodeViewModel
            {
                Kind = ProvenanceNodeKind.Literal,
                DisplayText = "?",
                SourceLabel = null,
                Value = null,
                Children = []
            }
        };

    /// <summary>
    /// The environment-variable flag is checked first. When neither flag is set, the label is
    /// "unknown".
    /// </summary>
    private static string FormatVariableSource(global::Vallavan.Workspace.AppVariableSource source)
    {
        if (source.IsEnvironmentVariable)
        {
            return "environment variable";
        }

        if (source.IsVariable)
        {
            return "Directory.App.Props.json";
        }

        return "unknown";
    }

    /// <summary>
    /// The app.json flag wins over the Directory.App.Props.json flag. When neither is set, the
    /// label is "unknown".
    /// </summary>
    private static string FormatPropertySource(global::Vallavan.Workspace.AppPropertySource source)
    {
        if (source.IsAppJson)
        {
            return "app.json";
        }

        if (source.IsDirectoryAppProps)
        {
            return "Directory.App.Props.json";
        }

        return "unknown";
    }

    /// <summary>
    /// Gives a node's flat text: a literal's raw value, a nested variable's recursively joined
    /// parts, or a property's evaluated value. Any other subtype contributes empty text.
    /// </summary>
    private static string ResolvedValue(global::Vallavan.Workspace.ProvenanceNode node) =>
        node switch
        {
            global::Vallavan.Workspace.ProvenanceNode.Literal lit => lit.value,
            global::Vallavan.Workspace.ProvenanceNode.VariableRef vr => string.Concat(vr.resolved.Select(ResolvedValue)),
            global::Vallavan.Workspace.ProvenanceNode.PropertyValue pv => pv.evaluatedValue,
            _ => ""
        };
}
