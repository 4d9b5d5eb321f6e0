using System;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;
using Vallavan.Workspace;

namespace PackageCacheAsync;

/// <summary>The predicates CompilationUnitInfo finds its objects with.</summary>
[CompilationMapping(SourceConstructFlags.Module)]
internal static class ObjectPredicates
{
    /// <summary>The object whose text range (start to stop index) holds the offset.</summary>
    [Serializable]
    internal sealed class OffsetContainsPredicate : FSharpFunc<AlObjectInfo, bool>
    {
        public int offset;

        internal OffsetContainsPredicate(int offset) => this.offset = offset;

        public override bool Invoke(AlObjectInfo info) =>
            info.startPosition.StartIndex <= offset && offset <= info.stopPosition.StopIndex;
    }

    /// <summary>The object of the type whose name is the given one; AL names match without regard to case.</summary>
    [Serializable]
    internal sealed class ObjectTypeNamePredicate : FSharpFunc<AlObjectInfo, bool>
    {
        public ObjectType objType;
        public string name;

        internal ObjectTypeNamePredicate(ObjectType objType, string name)
        {
            this.objType = objType;
            this.name = name;
        }

        public override bool Invoke(AlObjectInfo info)
        {
            var reference = info.nameReference;
            if (!reference.Type.Equals(objType) || !reference.Reference.IsNameReference) return false;
            var identifiers = reference.Reference.qname.Identifiers;
            return identifiers.Length > 0 && string.Equals(identifiers[identifiers.Length - 1].Name, name, StringComparison.OrdinalIgnoreCase);
        }
    }
}
