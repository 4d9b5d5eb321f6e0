/*
 * Implements the three-case union as classes with F# structural equality and ordering. The case is
 * read from the runtime type, and each case's fields are gathered into an array that the equality,
 * hash and comparison methods walk. Available is one shared instance, and the other cases are
 * built only through the NewLoading and NewFailed factories.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Services.ModelContextProtocol.Tools;

/// <summary>
/// Whether the workspace symbol index can be used: Available, Loading (with a message and an
/// optional progress percentage) or Failed (with the error).
/// </summary>
[CompilationMapping(SourceConstructFlags.SumType)]
public abstract class WorkspaceAvailability : IStructuralEquatable, IStructuralComparable
{
    /// <summary>0 Available, 1 Loading, 2 Failed.</summary>
    public int Tag => this is _Available ? 0 : this is Loading ? 1 : 2;

    /// <summary>
    /// Fields come in declaration order: Loading gives the message and then the progress, Failed
    /// gives the error, and Available gives none.
    /// </summary>
    internal object[] payload() =>
        this is Loading l ? new object[] { l._message, l._progressPercent }
        : this is Failed f ? new object[] { f._error }
        : Array.Empty<object>();

    /// <summary>Orders by case, then by the case's fields.</summary>
    public int CompareTo(object obj, IComparer comp)
    {
        // An argument of another type fails this cast; null sorts below this value.
        var other = (WorkspaceAvailability)obj;
        if (other == null) return 1;
        // Cases order by tag: Available against Failed gives 0 - 2 = -2.
        if (Tag != other.Tag) return Tag - other.Tag;
        object[] a = payload(), b = other.payload();
        // Equal tags give payloads of equal length, so indexing b within a's bounds stays in
        // range.
        for (int i = 0; i < a.Length; i++)
        {
            int c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, a[i], b[i]);
            if (c != 0) return c;
        }
        return 0;
    }

    public bool Equals(object obj, IEqualityComparer comp) =>
        obj is WorkspaceAvailability other && Tag == other.Tag
        && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, payload(), other.payload());

    /// <summary>
    /// Equal values have equal tags and payloads, so their hashes match, as Equals requires.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp) =>
        Tag ^ LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, payload());

    /// <summary>
    /// The internal constructor keeps the set of cases closed to code outside this assembly.
    /// </summary>
    internal WorkspaceAvailability() { }

    /// <summary>
    /// One shared instance, so every Available is the same object.
    /// </summary>
    internal static readonly WorkspaceAvailability _unique_Available = new _Available();

    public static WorkspaceAvailability Available => _unique_Available;

    public static WorkspaceAvailability NewLoading(string _message, FSharpOption<double> _progressPercent) =>
        new Loading(_message, _progressPercent);

    public static WorkspaceAvailability NewFailed(string _error) => new Failed(_error);

    public bool IsAvailable => this is _Available;
    public bool IsLoading => this is Loading;
    public bool IsFailed => this is Failed;

    internal sealed class _Available : WorkspaceAvailability { }

    public sealed class Loading : WorkspaceAvailability
    {
        internal readonly string _message;
        internal readonly FSharpOption<double> _progressPercent;

        internal Loading(string message, FSharpOption<double> progressPercent)
        {
            _message = message;
            _progressPercent = progressPercent;
        }

        public string message => _message;
        public FSharpOption<double> progressPercent => _progressPercent;
    }

    public sealed class Failed : WorkspaceAvailability
    {
        internal readonly string _error;

        internal Failed(string error) { _error = error; }

        public string error => _error;
    }
}
