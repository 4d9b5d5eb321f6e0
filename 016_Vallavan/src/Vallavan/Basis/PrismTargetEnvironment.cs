/*
 * Gives the two build targets as shared instances with tag 0 and tag 1, compared and hashed by the
 * tag alone. Callers read Debug or ReleaseMsix, then test Tag or compare them; ToString names the
 * case.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Basis;

/// <summary>
/// What the program was built for: a debug build (tag 0) or the packaged release (tag 1).
/// Equality goes by the tag.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
public sealed class PrismTargetEnvironment : IEquatable<PrismTargetEnvironment>, IStructuralEquatable
{
    internal readonly int _tag;

    private static readonly PrismTargetEnvironment DebugInstance = new PrismTargetEnvironment(0);

    private static readonly PrismTargetEnvironment ReleaseMsixInstance = new PrismTargetEnvironment(1);

    internal PrismTargetEnvironment(int _tag) => this._tag = _tag;

    public static PrismTargetEnvironment Debug => DebugInstance;

    public static PrismTargetEnvironment ReleaseMsix => ReleaseMsixInstance;

    public int Tag => _tag;

    /// <summary>
    /// Any tag other than 1 prints as Debug.
    /// </summary>
    public override string ToString() => _tag == 1 ? "ReleaseMsix" : "Debug";

    public bool Equals(PrismTargetEnvironment obj) => obj is not null && _tag == obj._tag;

    public override bool Equals(object obj) => obj is PrismTargetEnvironment other && Equals(other);

    /// <summary>
    /// The comparer is ignored, so equality is by tag either way.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp) => Equals(obj);

    /// <summary>
    /// The hash is the tag itself, so equal instances always hash alike.
    /// </summary>
    public override int GetHashCode() => _tag;

    public int GetHashCode(IEqualityComparer comp) => _tag;
}
