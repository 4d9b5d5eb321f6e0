/*
 * Holds a title and a ProgressIndex as an immutable pair, with value equality over both fields.
 */
using System;
using Microsoft.FSharp.Core;

namespace Vallavan.Basis;

/// <summary>A progress report: what is being done, and how far it has come.</summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class ProgressInfo : IEquatable<ProgressInfo>, System.Collections.IStructuralEquatable
{
    internal readonly string title;
    internal readonly ProgressIndex progress;

    public ProgressInfo(string title, ProgressIndex progress)
    {
        this.title = title;
        this.progress = progress;
    }

    public string Title => title;
    public ProgressIndex Progress => progress;

    /// <summary>
    /// The static object.Equals lets a null progress on either side compare without throwing; the
    /// titles compare ordinally.
    /// </summary>
    public bool Equals(ProgressInfo obj) => obj is not null && string.Equals(title, obj.title) && Equals(progress, obj.progress);
    public override bool Equals(object obj) => obj is ProgressInfo other && Equals(other);
    public override int GetHashCode() => HashCode.Combine(title, progress);
    public bool Equals(object obj, System.Collections.IEqualityComparer comp) => Equals(obj);
    /// <summary>
    /// Both comparer overloads ignore the comparer and use the plain equality and hash, so the two
    /// kinds of equality stay in step.
    /// </summary>
    public int GetHashCode(System.Collections.IEqualityComparer comp) => GetHashCode();
    public override string ToString() => $"{title} ({progress})";
}
