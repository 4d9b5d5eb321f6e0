namespace Vallavan.Services.WorkspaceQuery;

using Microsoft.FSharp.Core;

/// <summary>
/// A flag drawn as a per-row indicator in the command palette.
/// </summary>
public sealed class PaletteFlag(PaletteFlagId id, string label, string toolTip, bool isCaution)
{
    /// <summary>
    /// Fields are internal and mutable, so code in the same assembly can change a flag after
    /// construction; the public properties only read them.
    /// </summary>
    internal PaletteFlagId flagId = id;
    internal string flagLabel = label;
    internal string flagToolTip = toolTip;
    internal bool flagIsCaution = isCaution;

    public PaletteFlagId Id => this.flagId;
    public string Label => this.flagLabel;
    /// <summary>
    /// Text for the per-row indicator tool tip.
    /// </summary>
    public string ToolTip => this.flagToolTip;
    /// <summary>
    /// Whether the flag earns the palette's caution treatment.
    /// </summary>
    public bool IsCaution => this.flagIsCaution;

    /// <summary>
    /// Produces readable text from this object's members. Each call builds a new string, so this
    /// suits diagnostics rather than hot paths.
    /// </summary>
    public override string ToString() =>
        $"PaletteFlag {{ Id = {this.flagId}, Label = {this.flagLabel}, ToolTip = {this.flagToolTip}, IsCaution = {this.flagIsCaution} }}";
}
