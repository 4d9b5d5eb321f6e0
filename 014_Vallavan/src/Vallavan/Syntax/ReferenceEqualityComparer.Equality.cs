namespace Vallavan.Syntax;

/// <summary>
/// References are equal when they name the same object: the same id, or the same name segments
/// without regard to case (positions do not count).
/// </summary>
public partial class ReferenceEqualityComparer
{
    public bool Equals(Reference x, Reference y) => ReferenceComparer.instance.Compare(x, y) == 0;

    public int GetHashCode(Reference r)
    {
        if (r.Tag == Reference.Tags.IdReference)
        {
            return r._id;
        }
        var hash = new System.HashCode();
        foreach (var id in r._qname.Identifiers)
        {
            hash.Add(id.Name, System.StringComparer.OrdinalIgnoreCase);
        }
        return hash.ToHashCode();
    }
}
