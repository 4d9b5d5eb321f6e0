namespace Vallavan.Workspace{
    public sealed partial class AlObjectInfo{
        /// <summary>The object's name reference, read under this short name by the object filters (they match by kind and name).</summary>
        internal global::Vallavan.Syntax.ObjectReference cvi => nameReference;
    }
}
