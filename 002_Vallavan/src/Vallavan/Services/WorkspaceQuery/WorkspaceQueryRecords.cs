/*
 * Defines the immutable input and result records of workspace queries, and gives three of them the
 * value semantics of F# records by hand. Each record stores its constructor arguments in internal
 * fields, exposes them through read-only properties, and builds ToString through
 * RecordSupport.Format. ProcedureInsightMetrics, UnresolvedModuleInfo and
 * NestedProjectAdvisoryInfo compare field by field in Equals and fold every field through
 * RecordSupport.Mix in GetHashCode. After a null check, they hand ordering to comparer helpers.
 * InsightsQueryOptions only bundles the service, graph index, symbol, object set, token and logger
 * for one query, and keeps reference equality.
 */
using System;
using System.Collections;
using System.Collections.Frozen;
using System.Threading;
using Analysis;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Serilog;
using Vallavan.Graph;

namespace Vallavan.Services.WorkspaceQuery
{
    /// <summary>
    /// Shared helpers for the value semantics of the query records.
    /// </summary>
    internal static class RecordSupport
    {
        /// <summary>Folds one field hash into the running record hash.</summary>
        internal static int Mix(int hash, int value)
        {
            // The running hash is shifted left by 6 and right by 2, with the right shift keeping
            // the sign. Both results are added to the new value, then the fixed constant is added,
            // and overflow wraps in the default unchecked context. Callers start from 0, so for
            // example Mix(0, 5) gives -1640531527 + 5 = -1640531522, which becomes the running
            // hash for the next field.
            return -1640531527 + (value + ((hash << 6) + (hash >> 2)));
        }

        /// <summary>Hash of a string field; null hashes to zero.</summary>
        internal static int HashOf(string value)
        {
            // A null field contributes 0, so a null mixes the same as any string whose own hash is
            // 0. String hashes on .NET Core are randomized per process, so these record hashes are
            // not stable across runs.
            return value == null ? 0 : value.GetHashCode();
        }

        /// <summary>Structured text of a record, as printed with "%+A".</summary>
        internal static string Format<T>(T value)
        {
            // A new format object is built on each call. PrintFormatToString turns it into a
            // function from T to string, which is then applied to the value.
            var format = new PrintfFormat<FSharpFunc<T, string>, Unit, string, string, T>("%+A");
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<T, string>>(format).Invoke(value);
        }
    }

    /// <summary>
    /// Commit, user-action and event-publisher counts of a procedure, with the occurrences found.
    /// </summary>
    [Serializable]
    public sealed class ProcedureInsightMetrics : IEquatable<ProcedureInsightMetrics>, IStructuralEquatable, IComparable<ProcedureInsightMetrics>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// These fields are internal and are assigned only in the constructor, and nothing in this
        /// file writes them later, so the properties return the values given at construction.
        /// </summary>
        internal int commitTotal;
        internal int userActionTotal;
        internal int eventPublisherTotal;
        /// <summary>
        /// Each tuple pairs an int with a NodeLabel, and the whole list takes part in equality and
        /// hashing.
        /// </summary>
        internal FSharpList<Tuple<int, NodeLabel>> rimdOccurrenceList;

        public ProcedureInsightMetrics(int commitCount, int userActionCount, int eventPublisherCount, FSharpList<Tuple<int, NodeLabel>> rimdOccurrences)
        {
            commitTotal = commitCount;
            userActionTotal = userActionCount;
            eventPublisherTotal = eventPublisherCount;
            rimdOccurrenceList = rimdOccurrences;
        }

        public int CommitCount => commitTotal;

        public int UserActionCount => userActionTotal;

        public int EventPublisherCount => eventPublisherTotal;

        public FSharpList<Tuple<int, NodeLabel>> RimdOccurrences => rimdOccurrenceList;

        public override string ToString()
        {
            return RecordSupport.Format(this);
        }

        public int CompareTo(ProcedureInsightMetrics obj)
        {
            // A null argument sorts this instance after it, by returning 1. Otherwise the ordering
            // is decided entirely by ComparisonHelpers.CompareInsightMetrics, which is called with
            // a null final argument.
            if (obj == null)
                return 1;
            return ComparisonHelpers.CompareInsightMetrics(this, obj, null);
        }

        public int CompareTo(object obj)
        {
            // The cast throws InvalidCastException when obj is of another type. A null obj passes
            // the cast and reaches the null check in the typed overload, which returns 1.
            return CompareTo((ProcedureInsightMetrics)obj);
        }

        public int CompareTo(object obj, IComparer comp)
        {
            // Same null rule as the typed overload, but the caller's comparer is forwarded to
            // CompareInsightMetricsWith.
            var other = (ProcedureInsightMetrics)obj;
            if (other == null)
                return 1;
            return ComparisonHelpers.CompareInsightMetricsWith(comp, this, other, null);
        }

        public int GetHashCode(IEqualityComparer comp)
        {
            // Fields are folded in reverse declaration order: the occurrence list first, then the
            // three counts. The list hash uses the supplied comparer, while each int contributes
            // its own value. With list hash h the result is Mix(Mix(Mix(Mix(0, h),
            // eventPublisher), userAction), commit).
            int hash = 0;
            hash = RecordSupport.Mix(hash, rimdOccurrenceList.GetHashCode(comp));
            hash = RecordSupport.Mix(hash, eventPublisherTotal);
            hash = RecordSupport.Mix(hash, userActionTotal);
            hash = RecordSupport.Mix(hash, commitTotal);
            return hash;
        }

        public override int GetHashCode()
        {
            // Passes F#'s generic equality comparer, so the parameterless hash is the structural
            // hash above under that comparer.
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        public bool Equals(ProcedureInsightMetrics obj, IEqualityComparer comp)
        {
            // The three counts are compared before the list, so a mismatch in an int field returns
            // false without walking the occurrence list. The list comparison uses the comparer
            // passed in.
            return obj != null
                && commitTotal == obj.commitTotal
                && userActionTotal == obj.userActionTotal
                && eventPublisherTotal == obj.eventPublisherTotal
                && rimdOccurrenceList.Equals(obj.rimdOccurrenceList, comp);
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            return obj is ProcedureInsightMetrics other && Equals(other, comp);
        }

        public bool Equals(ProcedureInsightMetrics obj)
        {
            // Same field order as the comparer overload, but the list is compared with F#'s ER
            // equality, the form F# uses for Equals, in which NaN equals itself. Equals(object)
            // and IEquatable callers get this form.
            return obj != null
                && commitTotal == obj.commitTotal
                && userActionTotal == obj.userActionTotal
                && eventPublisherTotal == obj.eventPublisherTotal
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(rimdOccurrenceList, obj.rimdOccurrenceList);
        }

        public override bool Equals(object obj)
        {
            return obj is ProcedureInsightMetrics other && Equals(other);
        }
    }

    /// <summary>
    /// Inputs of an insights query against the workspace code graph.
    /// </summary>
    [Serializable]
    public sealed class InsightsQueryOptions
    {
        /// <summary>
        /// The class overrides ToString but not Equals or GetHashCode. Two option objects holding
        /// the same values therefore stay distinct as dictionary keys.
        /// </summary>
        internal ICodeGraphService codeGraphService;
        internal WorkspaceCodeGraphIndex graphIndex;
        internal int objectSymbolId;
        /// <summary>
        /// A FrozenSet cannot change after creation, so the set a query sees stays fixed for the
        /// life of this object.
        /// </summary>
        internal FrozenSet<int> extendedObjects;
        /// <summary>
        /// CancellationToken is a struct, so the token is copied here, yet the copy still observes
        /// cancellation of its source.
        /// </summary>
        internal CancellationToken cancelToken;
        internal ILogger logger;

        public InsightsQueryOptions(ICodeGraphService graphService, WorkspaceCodeGraphIndex graphIndex, int objectSymbol, FrozenSet<int> extendedObjectSet, CancellationToken cancellationToken, ILogger logger)
        {
            codeGraphService = graphService;
            this.graphIndex = graphIndex;
            objectSymbolId = objectSymbol;
            extendedObjects = extendedObjectSet;
            cancelToken = cancellationToken;
            this.logger = logger;
        }

        public ICodeGraphService GraphService => codeGraphService;

        public WorkspaceCodeGraphIndex GraphIndex => graphIndex;

        public int ObjectSymbol => objectSymbolId;

        public FrozenSet<int> ExtendedObjectSet => extendedObjects;

        public CancellationToken CancellationToken => cancelToken;

        public ILogger Logger => logger;

        public override string ToString()
        {
            return RecordSupport.Format(this);
        }
    }

    /// <summary>
    /// A dependency module that could not be resolved, with the modules that use it.
    /// </summary>
    [Serializable]
    public sealed class UnresolvedModuleInfo : IEquatable<UnresolvedModuleInfo>, IStructuralEquatable, IComparable<UnresolvedModuleInfo>, IComparable, IStructuralComparable
    {
        internal Guid moduleId;
        internal string publisher;
        internal string moduleName;
        internal string moduleVersion;
        /// <summary>
        /// The user list is part of equality and hashing, and F# list equality depends on order.
        /// Two entries for the same module therefore differ if their user lists differ in content
        /// or order.
        /// </summary>
        internal FSharpList<Guid> usedByModuleIds;

        public UnresolvedModuleInfo(Guid id, string publisher, string name, string version, FSharpList<Guid> usedByModuleIds)
        {
            moduleId = id;
            this.publisher = publisher;
            moduleName = name;
            moduleVersion = version;
            this.usedByModuleIds = usedByModuleIds;
        }

        public Guid Id => moduleId;

        public string Publisher => publisher;

        public string Name => moduleName;

        public string Version => moduleVersion;

        public FSharpList<Guid> UsedByModuleIds => usedByModuleIds;

        public override string ToString()
        {
            return RecordSupport.Format(this);
        }

        public int CompareTo(UnresolvedModuleInfo obj)
        {
            if (obj == null)
                return 1;
            return WorkspaceComparers3.CompareUnresolvedModules(this, obj, null);
        }

        public int CompareTo(object obj)
        {
            return CompareTo((UnresolvedModuleInfo)obj);
        }

        public int CompareTo(object obj, IComparer comp)
        {
            // A null obj passes the cast and returns 1, while a different type throws
            // InvalidCastException before any comparison.
            var other = (UnresolvedModuleInfo)obj;
            if (other == null)
                return 1;
            return WorkspaceComparers3.CompareUnresolvedModulesWithComparer(comp, this, other, null);
        }

        public int GetHashCode(IEqualityComparer comp)
        {
            // Folds usedByModuleIds, then version, name, publisher and finally the Guid, in
            // reverse declaration order. String fields go through HashOf, so null strings hash
            // without error.
            int hash = 0;
            hash = RecordSupport.Mix(hash, usedByModuleIds.GetHashCode(comp));
            hash = RecordSupport.Mix(hash, RecordSupport.HashOf(moduleVersion));
            hash = RecordSupport.Mix(hash, RecordSupport.HashOf(moduleName));
            hash = RecordSupport.Mix(hash, RecordSupport.HashOf(publisher));
            hash = RecordSupport.Mix(hash, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, moduleId));
            return hash;
        }

        public override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        public bool Equals(UnresolvedModuleInfo obj, IEqualityComparer comp)
        {
            // The strings use string.Equals, which is ordinal and case-sensitive and treats two
            // nulls as equal, so "Name" and "name" count as different modules. Only the Guid and
            // the list consult the supplied comparer.
            return obj != null
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, moduleId, obj.moduleId)
                && string.Equals(publisher, obj.publisher)
                && string.Equals(moduleName, obj.moduleName)
                && string.Equals(moduleVersion, obj.moduleVersion)
                && usedByModuleIds.Equals(obj.usedByModuleIds, comp);
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            return obj is UnresolvedModuleInfo other && Equals(other, comp);
        }

        public bool Equals(UnresolvedModuleInfo obj)
        {
            // Same checks as the comparer overload, with ER equality for both the Guid and the
            // list.
            return obj != null
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(moduleId, obj.moduleId)
                && string.Equals(publisher, obj.publisher)
                && string.Equals(moduleName, obj.moduleName)
                && string.Equals(moduleVersion, obj.moduleVersion)
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(usedByModuleIds, obj.usedByModuleIds);
        }

        public override bool Equals(object obj)
        {
            return obj is UnresolvedModuleInfo other && Equals(other);
        }
    }

    /// <summary>
    /// Advisory about a project nested inside another module's directory.
    /// </summary>
    [Serializable]
    public sealed class NestedProjectAdvisoryInfo : IEquatable<NestedProjectAdvisoryInfo>, IStructuralEquatable, IComparable<NestedProjectAdvisoryInfo>, IComparable, IStructuralComparable
    {
        internal string parentModuleDirectory;
        internal string nestedAppJsonFilePath;
        internal bool hasAlFiles;
        internal bool hasPackageReferences;
        /// <summary>
        /// Severity is kept as free text, and equality and hashing compare it exactly, including
        /// case.
        /// </summary>
        internal string severity;

        public NestedProjectAdvisoryInfo(string parentModuleDir, string nestedAppJsonPath, bool hasAlFiles, bool hasPackageReferences, string severity)
        {
            parentModuleDirectory = parentModuleDir;
            nestedAppJsonFilePath = nestedAppJsonPath;
            this.hasAlFiles = hasAlFiles;
            this.hasPackageReferences = hasPackageReferences;
            this.severity = severity;
        }

        public string ParentModuleDir => parentModuleDirectory;

        public string NestedAppJsonPath => nestedAppJsonFilePath;

        public bool HasAlFiles => hasAlFiles;

        public bool HasPackageReferences => hasPackageReferences;

        public string Severity => severity;

        public override string ToString()
        {
            return RecordSupport.Format(this);
        }

        public int CompareTo(NestedProjectAdvisoryInfo obj)
        {
            if (obj == null)
                return 1;
            return WorkspaceComparers3.CompareNestedProjectAdvisories(this, obj, null);
        }

        public int CompareTo(object obj)
        {
            return CompareTo((NestedProjectAdvisoryInfo)obj);
        }

        public int CompareTo(object obj, IComparer comp)
        {
            var other = (NestedProjectAdvisoryInfo)obj;
            if (other == null)
                return 1;
            // Unlike the other records, this overload does not pass the comparer on. The ordering
            // comes from CompareNestedProjectAdvisoriesDefault, given only the two instances.
            return WorkspaceComparers3.CompareNestedProjectAdvisoriesDefault(this, other, null);
        }

        public int GetHashCode(IEqualityComparer comp)
        {
            int hash = 0;
            hash = RecordSupport.Mix(hash, RecordSupport.HashOf(severity));
            // Booleans contribute 1 or 0 at different fold steps. An advisory with only
            // hasPackageReferences set therefore feeds a different sequence into Mix than one with
            // only hasAlFiles set.
            hash = RecordSupport.Mix(hash, hasPackageReferences ? 1 : 0);
            hash = RecordSupport.Mix(hash, hasAlFiles ? 1 : 0);
            hash = RecordSupport.Mix(hash, RecordSupport.HashOf(nestedAppJsonFilePath));
            hash = RecordSupport.Mix(hash, RecordSupport.HashOf(parentModuleDirectory));
            return hash;
        }

        public override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        public bool Equals(NestedProjectAdvisoryInfo obj, IEqualityComparer comp)
        {
            // The comparer is ignored, and the plain field-by-field Equals decides the result.
            return Equals(obj);
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            return obj is NestedProjectAdvisoryInfo other && Equals(other, comp);
        }

        public bool Equals(NestedProjectAdvisoryInfo obj)
        {
            // All three string fields may be null. string.Equals treats two nulls as equal and
            // compares other strings ordinally, including case.
            return obj != null
                && string.Equals(parentModuleDirectory, obj.parentModuleDirectory)
                && string.Equals(nestedAppJsonFilePath, obj.nestedAppJsonFilePath)
                && hasAlFiles == obj.hasAlFiles
                && hasPackageReferences == obj.hasPackageReferences
                && string.Equals(severity, obj.severity);
        }

        public override bool Equals(object obj)
        {
            return obj is NestedProjectAdvisoryInfo other && Equals(other);
        }
    }
}
