namespace Vallavan.Syntax;

/// <summary>
/// Orders references: id references before name references, ids by number, names segment by
/// segment without regard to case (AL names are case-insensitive).
/// </summary>
public partial class ReferenceComparer
{
    public int Compare(Reference x, Reference y)
    {
        if (x.Tag != y.Tag)
        {
            return x.Tag < y.Tag ? -1 : 1;
        }
        if (x.Tag == Reference.Tags.IdReference)
        {
            return x._id.CompareTo(y._id);
        }
        var a = x._qname.Identifiers;
        var b = y._qname.Identifiers;
        for (int i = 0; i < a.Length && i < b.Length; i++)
        {
            int c = string.Compare(a[i].Name, b[i].Name, System.StringComparison.OrdinalIgnoreCase);
            if (c != 0)
            {
                return c;
            }
        }
        return a.Length.CompareTo(b.Length);
    }
}
