namespace Vallavan.Syntax;

/// <summary>Object references are equal when their types are and their references match by unqualified name.</summary>
public partial class UnqualifiedNameObjectReferenceEqualityComparer
{
    public bool Equals(ObjectReference x, ObjectReference y) =>
        x.Type == y.Type && UnqualifiedNameReferenceEqualityComparer.instance.Value.Equals(x.Reference, y.Reference);

    public int GetHashCode(ObjectReference r) =>
        System.HashCode.Combine(r.Type, UnqualifiedNameReferenceEqualityComparer.instance.Value.GetHashCode(r.Reference));
}
