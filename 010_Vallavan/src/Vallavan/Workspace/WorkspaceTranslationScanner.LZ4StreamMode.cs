using System;
using System.Collections;

namespace Vallavan.Workspace;

public static partial class WorkspaceTranslationScanner
{
    public abstract partial class LZ4StreamMode
    {
        /// <summary>Equal when the cases match and, for MemoryCopy, the recycle flags match.</summary>
        public bool Equals(LZ4StreamMode obj) => obj is not null && CompareTo(obj) == 0;

        public override bool Equals(object obj) => obj is LZ4StreamMode other && Equals(other);

        public bool Equals(object obj, IEqualityComparer comp) => Equals(obj);

        public override int GetHashCode() => this is MemoryCopy copy ? (copy._recycle ? 3 : 2) : Tag;

        public int GetHashCode(IEqualityComparer comp) => GetHashCode();

        public int CompareTo(object obj, IComparer comp) => CompareTo((LZ4StreamMode)obj);
    }
}
