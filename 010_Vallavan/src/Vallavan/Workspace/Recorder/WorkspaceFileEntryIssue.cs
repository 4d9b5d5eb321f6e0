/*
 * Models the ways reading one workspace file entry can fail, each case wrapping an exception or a
 * package-format analysis result, and turns any case into an optional readable note.
 */
using System;
using Microsoft.FSharp.Core;

namespace Vallavan.Workspace.Recorder;

public abstract record WorkspaceFileEntryIssue
{
    public record InvalidJson(Exception Item) : WorkspaceFileEntryIssue;
    public record PackageFormatAnalysis(PackageFormatAnalysisResult Item) : WorkspaceFileEntryIssue;
    public record PackageCheck(Exception Item) : WorkspaceFileEntryIssue;
    public record UnknownError(Exception Item) : WorkspaceFileEntryIssue;

    /// <summary>
    /// Every case yields ValueSome text except a PackageFormatAnalysis whose result is none of
    /// NavxNea, Error or Unknown, which yields ValueNone; PackageCheck notes carry an
    /// AppAnalysis.Error prefix rather than the case name.
    /// </summary>
    public FSharpValueOption<string> Note => this switch
    {
        InvalidJson inv => FSharpValueOption<string>.NewValueSome(inv.Item.Message),
        PackageFormatAnalysis pfra => pfra.Item switch
            {
                { IsNavxNea: true } => FSharpValueOption<string>.NewValueSome("PackageFormatAnalysisResult.NavxNea"),
                PackageFormatAnalysisResult.Error { Item: var ex } => FSharpValueOption<string>.NewValueSome($"PackageFormatAnalysisResult.Error: {ex.Message}"),
                { IsUnknown: true } => FSharpValueOption<string>.NewValueSome("PackageFormatAnalysisResult.Unknown"),
                _ => FSharpValueOption<string>.ValueNone
            },
        PackageCheck pc => FSharpValueOption<string>.NewValueSome($"AppAnalysis.Error: {pc.Item.Message}"),
        UnknownError ue => FSharpValueOption<string>.NewValueSome($"UnknownError: {ue.Item.Message}"),
        _ => FSharpValueOption<string>.ValueNone
    };
}
