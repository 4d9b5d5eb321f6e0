namespace Vallavan.Workspace{
    public sealed partial class AlObjectInfo{
        /// <summary>The object's name reference, read under this short name by the object filters (they match by kind and name).</summary>
        internal global::Vallavan.Syntax.ObjectReference nameRef => nameReference;
        /// <summary>Where the object starts, read by the offset filter.</summary>
        internal global::Vallavan.Syntax.Position objectStart => startPosition;
        /// <summary>Where the object stops, read by the offset filter.</summary>
        internal global::Vallavan.Syntax.Position objectStop => stopPosition;
    }
}
