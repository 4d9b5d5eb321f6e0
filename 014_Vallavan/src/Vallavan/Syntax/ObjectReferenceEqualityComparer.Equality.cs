namespace Vallavan.Syntax;

/// <summary>Object references are equal when their types are and their references name the same object.</summary>
public partial class ObjectReferenceEqualityComparer
{
    /// <summary>The shared comparer.</summary>
    public static IEqualityComparer<ObjectReference> Instance => instance.Value;

    public bool Equals(ObjectReference x, ObjectReference y) =>
        x.Type == y.Type && ReferenceEqualityComparer.instance.Value.Equals(x.Reference, y.Reference);

    public int GetHashCode(ObjectReference r) =>
        System.HashCode.Combine(r.Type, ReferenceEqualityComparer.instance.Value.GetHashCode(r.Reference));
}
