namespace Vallavan.Syntax;

/// <summary>
/// Like ReferenceEqualityComparer, but names compare by their last segment only, so a qualified
/// and an unqualified name of the same object are equal.
/// </summary>
public partial class UnqualifiedNameReferenceEqualityComparer
{
    public bool Equals(Reference x, Reference y) =>
        ReferenceEqualityComparer.instance.Value.Equals(Typex_Reference.ToUnqualifiedReference(x), Typex_Reference.ToUnqualifiedReference(y));

    public int GetHashCode(Reference r) => ReferenceEqualityComparer.instance.Value.GetHashCode(Typex_Reference.ToUnqualifiedReference(r));
}
