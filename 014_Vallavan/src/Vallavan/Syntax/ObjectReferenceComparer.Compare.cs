namespace Vallavan.Syntax;

/// <summary>Orders object references by object type, then by reference (see ReferenceComparer).</summary>
public partial class ObjectReferenceComparer
{
    /// <summary>The shared comparer (callers read it as Instance; it is held lazily in instance).</summary>
    public static System.Collections.Generic.IComparer<ObjectReference> Instance => instance.Value;

    public int Compare(ObjectReference x, ObjectReference y)
    {
        int c = x.Type.CompareTo(y.Type);
        return c != 0 ? c : ReferenceComparer.instance.Compare(x.Reference, y.Reference);
    }
}
