using System;
using Microsoft.FSharp.Core;
using Vallavan.Basis;

namespace Vallavan.Graph;

/// <summary>
/// A progress report of the translator: how far the syntax pipeline or the name-resolution pipeline
/// has come, or that the translator entered another phase.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
public abstract class WorkspaceCodeGraphTranslatorProgress
{
    public static class Tags
    {
        public const int SyntaxTranslated = 0;
        public const int NameResolutionTranslated = 1;
        public const int PhaseChanged = 2;
    }

    internal WorkspaceCodeGraphTranslatorProgress() { }

    public abstract int Tag { get; }

    public bool IsSyntaxTranslated => Tag == Tags.SyntaxTranslated;
    public bool IsNameResolutionTranslated => Tag == Tags.NameResolutionTranslated;
    public bool IsPhaseChanged => Tag == Tags.PhaseChanged;

    public static WorkspaceCodeGraphTranslatorProgress NewSyntaxTranslated(ProgressIndex item) => new SyntaxTranslated(item);
    public static WorkspaceCodeGraphTranslatorProgress NewNameResolutionTranslated(ProgressIndex item) => new NameResolutionTranslated(item);
    public static WorkspaceCodeGraphTranslatorProgress NewPhaseChanged(WorkspaceCodeGraphTranslatorPhase item) => new PhaseChanged(item);

    [Serializable]
    public sealed class SyntaxTranslated : WorkspaceCodeGraphTranslatorProgress
    {
        internal SyntaxTranslated(ProgressIndex item) { Item = item; }
        public override int Tag => Tags.SyntaxTranslated;
        public ProgressIndex Item { get; }
        public override string ToString() => "SyntaxTranslated " + Item;
    }

    [Serializable]
    public sealed class NameResolutionTranslated : WorkspaceCodeGraphTranslatorProgress
    {
        internal NameResolutionTranslated(ProgressIndex item) { Item = item; }
        public override int Tag => Tags.NameResolutionTranslated;
        public ProgressIndex Item { get; }
        public override string ToString() => "NameResolutionTranslated " + Item;
    }

    [Serializable]
    public sealed class PhaseChanged : WorkspaceCodeGraphTranslatorProgress
    {
        internal PhaseChanged(WorkspaceCodeGraphTranslatorPhase item) { Item = item; }
        public override int Tag => Tags.PhaseChanged;
        public WorkspaceCodeGraphTranslatorPhase Item { get; }
        public override string ToString() => "PhaseChanged " + Item;
    }
}
