using System;
using Microsoft.FSharp.Core;
using Reporting.Internals;

namespace Vallavan.Prism.Reporting
{
    /// <summary>
    /// One row of the object dependencies CSV: the source object's type (sourceObjectType), namespace (sourceObjectNamespace) and
    /// name (sourceObjectName), the dependency kind (dependencyKind), and the target object's type (targetObjectType), namespace (targetObjectNamespace)
    /// and name (targetObjectName). Rows order ordinally by source name, kind and target, and equal rows are
    /// written once.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class CsvObjectDependency : IEquatable<CsvObjectDependency>, IComparable<CsvObjectDependency>, IComparable
    {
        internal readonly string sourceObjectType;
        internal readonly string sourceObjectNamespace;
        internal readonly string sourceObjectName;
        internal readonly string dependencyKind;
        internal readonly string targetObjectType;
        internal readonly string targetObjectNamespace;
        internal readonly string targetObjectName;

        public CsvObjectDependency(string sourceType, string sourceNamespace, string sourceName, string kind, string targetType, string targetNamespace, string targetName)
        {
            sourceObjectType = sourceType;
            sourceObjectNamespace = sourceNamespace;
            sourceObjectName = sourceName;
            dependencyKind = kind;
            targetObjectType = targetType;
            targetObjectNamespace = targetNamespace;
            targetObjectName = targetName;
        }

        public string SourceType => sourceObjectType;
        public string SourceNamespace => sourceObjectNamespace;
        public string SourceName => sourceObjectName;
        public string Kind => dependencyKind;
        public string TargetType => targetObjectType;
        public string TargetNamespace => targetObjectNamespace;
        public string TargetName => targetObjectName;

        public int CompareTo(CsvObjectDependency obj)
        {
            if (obj is null)
                return 1;
            int result = DependencyComparers.CompareDependencies(this, obj, null);
            // Rows that differ only in the source type or namespace are still different rows.
            if (result == 0)
                result = string.CompareOrdinal(sourceObjectType, obj.sourceObjectType);
            return result != 0 ? result : string.CompareOrdinal(sourceObjectNamespace, obj.sourceObjectNamespace);
        }

        public int CompareTo(object obj) => CompareTo((CsvObjectDependency)obj);

        public bool Equals(CsvObjectDependency obj) => obj is not null && CompareTo(obj) == 0;

        public override bool Equals(object obj) => obj is CsvObjectDependency other && Equals(other);

        public override int GetHashCode() => DependencyComparers.GetDependencyHashCode(this, null);
    }
}
