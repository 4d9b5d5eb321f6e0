using System;
using Microsoft.FSharp.Core;
using Reporting.Internals;

namespace Vallavan.Prism.Reporting
{
    /// <summary>
    /// One row of the object dependencies CSV: the source object's type (acs), namespace (act) and
    /// name (acu), the dependency kind (acv), and the target object's type (acw), namespace (acx)
    /// and name (acy). Rows order ordinally by source name, kind and target, and equal rows are
    /// written once.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class CsvObjectDependency : IEquatable<CsvObjectDependency>, IComparable<CsvObjectDependency>, IComparable
    {
        internal readonly string acs;
        internal readonly string act;
        internal readonly string acu;
        internal readonly string acv;
        internal readonly string acw;
        internal readonly string acx;
        internal readonly string acy;

        public CsvObjectDependency(string sourceType, string sourceNamespace, string sourceName, string kind, string targetType, string targetNamespace, string targetName)
        {
            acs = sourceType;
            act = sourceNamespace;
            acu = sourceName;
            acv = kind;
            acw = targetType;
            acx = targetNamespace;
            acy = targetName;
        }

        public string SourceType => acs;
        public string SourceNamespace => act;
        public string SourceName => acu;
        public string Kind => acv;
        public string TargetType => acw;
        public string TargetNamespace => acx;
        public string TargetName => acy;

        public int CompareTo(CsvObjectDependency obj)
        {
            if (obj is null)
                return 1;
            int result = DependencyComparers.CompareDependencies(this, obj, null);
            // Rows that differ only in the source type or namespace are still different rows.
            if (result == 0)
                result = string.CompareOrdinal(acs, obj.acs);
            return result != 0 ? result : string.CompareOrdinal(act, obj.act);
        }

        public int CompareTo(object obj) => CompareTo((CsvObjectDependency)obj);

        public bool Equals(CsvObjectDependency obj) => obj is not null && CompareTo(obj) == 0;

        public override bool Equals(object obj) => obj is CsvObjectDependency other && Equals(other);

        public override int GetHashCode() => DependencyComparers.GetDependencyHashCode(this, null);
    }
}
