/*
 * Union of translator progress reports. Two cases carry a ProgressIndex for the syntax or
 * name-resolution pipeline, and the third carries the new phase. The abstract base holds equality
 * and hashing, which are written once against the boxed case payload, while each nested sealed
 * class supplies its tag and item. The internal constructor keeps the three nested classes as the
 * only cases.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Basis;

namespace Vallavan.Graph;

/// <summary>
/// A progress report of the translator: how far the syntax pipeline or the name-resolution pipeline
/// has come, or that the translator entered another phase.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
public abstract class WorkspaceCodeGraphTranslatorProgress : IEquatable<WorkspaceCodeGraphTranslatorProgress>, IStructuralEquatable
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

    /// <summary>
    /// Boxes the payload so that equality and hashing treat all cases alike; any subclass that is
    /// not one of the first two is cast to PhaseChanged.
    /// </summary>
    private object CaseItem => this switch
    {
        SyntaxTranslated s => s.Item,
        NameResolutionTranslated n => n.Item,
        _ => ((PhaseChanged)this).Item
    };

    /// <summary>Structural: the same case with an equal item.</summary>
    public bool Equals(WorkspaceCodeGraphTranslatorProgress obj) => obj is not null && Tag == obj.Tag && Equals(CaseItem, obj.CaseItem);

    /// <summary>
    /// Object equality, so the payloads compare by their own Equals: ProgressIndex values for the
    /// pipeline cases and tag equality for phases.
    /// </summary>
    public override bool Equals(object obj) => obj is WorkspaceCodeGraphTranslatorProgress other && Equals(other);

    /// <summary>
    /// Same rule as Equals, but the payloads are compared with the given comparer, which is what
    /// structural collections pass in.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp) =>
        obj is WorkspaceCodeGraphTranslatorProgress other && Tag == other.Tag && comp.Equals(CaseItem, other.CaseItem);

    /// <summary>
    /// Adds the comparer's hash of the payload and the tag shifted left by 6 to a fixed constant;
    /// for PhaseChanged, with tag 2, the tag adds 128.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp) => -1640531527 + comp.GetHashCode(CaseItem) + (Tag << 6);

    /// <summary>
    /// HashCode.Combine is seeded per process, so this value differs from the comparer overload and
    /// between runs; pair each hash with its own Equals.
    /// </summary>
    public override int GetHashCode() => HashCode.Combine(Tag, CaseItem);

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
