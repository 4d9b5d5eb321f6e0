/*
 * Holds who sent a telemetry collection in three fields: Id reads evp, MachineCode reads evq and
 * LicenseHash reads evr, each under its JSON name. Equality, ordering and hashing all use exactly
 * these three fields, so equal sources always hash alike.
 */
using System;
using System.Collections;
using System.Text.Json.Serialization;
using Microsoft.FSharp.Core;

namespace Vallavan.Services.FeatureTelemetry;

/// <summary>
/// Who sent a collection: the process id, the licence machine code and the licence hash if any.
/// Compares field by field in that order.
/// </summary>
[Serializable]
public sealed class TelemetrySource : IEquatable<TelemetrySource>, IStructuralEquatable, IComparable<TelemetrySource>, IComparable, IStructuralComparable
{
    internal Ulid evp;
    internal string evq;
    internal FSharpValueOption<string> evr;

    [JsonPropertyName("id")] public Ulid Id => evp;
    [JsonPropertyName("machine-code")] public string MachineCode => evq;
    [JsonPropertyName("license-hash")] public FSharpValueOption<string> LicenseHash => evr;

    public TelemetrySource(Ulid id, string machineCode, FSharpValueOption<string> licenseHash)
    {
        evp = id;
        evq = machineCode;
        evr = licenseHash;
    }

    public int CompareTo(TelemetrySource obj) => CompareTo(obj, LanguagePrimitives.GenericComparer);

    /// <summary>
    /// A non-null object of another type throws on the cast.
    /// </summary>
    public int CompareTo(object obj) => CompareTo((TelemetrySource)obj);

    public int CompareTo(object obj, IComparer comp)
    {
        var other = (TelemetrySource)obj;
        // Any source sorts after null.
        if (other is null)
            return 1;
        int result = evp.CompareTo(other.evp);
        if (result != 0)
            return result;
        // Ordinal, so the order does not depend on culture: "B" sorts before "a".
        result = string.CompareOrdinal(evq, other.evq);
        if (result != 0)
            return result;
        // The licence hash is the last tie-break and is the only field that goes through the
        // supplied comparer.
        return evr.CompareTo(other.evr, comp);
    }

    public int GetHashCode(IEqualityComparer comp)
    {
        int hash = 0;
        // Folds from the last field back: start at 0, add the licence hash, then the machine code,
        // then the id, each step adding the fixed constant, the field hash and (hash << 6) + (hash
        // >> 2). A null machine code counts as 0.
        hash = -1640531527 + (evr.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + ((evq is null ? 0 : evq.GetHashCode()) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (evp.GetHashCode() + ((hash << 6) + (hash >> 2)));
        return hash;
    }

    public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    public bool Equals(TelemetrySource obj, IEqualityComparer comp) =>
        obj is not null && evp.Equals(obj.evp) && string.Equals(evq, obj.evq) && evr.Equals(obj.evr, comp);

    public bool Equals(object obj, IEqualityComparer comp) => obj is TelemetrySource other && Equals(other, comp);

    public bool Equals(TelemetrySource obj) => Equals(obj, LanguagePrimitives.GenericEqualityComparer);

    public override bool Equals(object obj) => obj is TelemetrySource other && Equals(other);
}
