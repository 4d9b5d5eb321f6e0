/*
 * Defines the data shapes for the module-listing tool: a Request with optional name-regex,
 * publisher and paging inputs, a ModuleEntry summary per module, and a ListModulesResult pairing
 * page metadata with a list of entries. Each type serializes through System.Text.Json under the
 * property names and order its attributes give. Each also implements structural equality, hashing
 * and ordering by hand. ModuleEntry hands that work to static helpers on the enclosing class,
 * which walk its fields in a fixed order and stop at the first difference, while Request and
 * ListModulesResult do it inline.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Text.Json.Serialization;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Services.ModelContextProtocol.Data;

namespace Vallavan.Services.ModelContextProtocol.Tools
{
    /// <summary>Module names, GUID identities, publisher and version strings, object and dependency counts.</summary>
    public static partial class ListModulesMcpData
    {
        /// <summary>
        /// Mixes one field's hash into a running total by adding the value to the total shifted
        /// left 6 and right 2, then adding a fixed constant. For example, CombineHash(0, 5) gives 5
        /// plus the constant, which is -1640531522. Large totals wrap around in the default
        /// unchecked context instead of throwing.
        /// </summary>
        private static int CombineHash(int hash, int value)
        {
            return -1640531527 + (value + ((hash << 6) + (hash >> 2)));
        }

        /// <summary>
        /// Returns 1, -1 or 0 from two boolean tests rather than left - right, so extreme inputs
        /// such as int.MinValue against a positive count cannot overflow and flip the sign. For
        /// example, (3, 7) gives 0 - 1 = -1.
        /// </summary>
        private static int CompareCounts(int left, int right)
        {
            return (left > right ? 1 : 0) - (left < right ? 1 : 0);
        }

        /// <summary>
        /// Continues a ModuleEntry ordering after the moduleId step. ModuleEntry.CompareTo already
        /// returned negative id results, so result is zero or positive here. A positive result is
        /// returned as is, and zero falls through to name, publisher and version (all ordinal,
        /// case-sensitive), then the object count.
        /// </summary>
        internal static int CompareRemainingFields(ModuleEntry self, ModuleEntry other, int result, Unit unitVar)
        {
            if (result > 0)
            {
                return result;
            }
            // string.CompareOrdinal sorts a null string before any non-null one, so a null name,
            // publisher or version does not throw here.
            int nameResult = string.CompareOrdinal(self.name, other.name);
            if (nameResult != 0)
            {
                return nameResult;
            }
            int publisherResult = string.CompareOrdinal(self.publisher, other.publisher);
            if (publisherResult != 0)
            {
                return publisherResult;
            }
            int versionResult = string.CompareOrdinal(self.version, other.version);
            if (versionResult != 0)
            {
                return versionResult;
            }
            // Only a negative count result returns directly. Zero or positive is passed on to
            // CompareTrailingFields as its starting result, mirroring how the moduleId result
            // enters this method.
            int objectCountResult = CompareCounts(self.objectCount, other.objectCount);
            if (objectCountResult < 0)
            {
                return objectCountResult;
            }
            return CompareTrailingFields(self, other, objectCountResult, null);
        }

        /// <summary>
        /// Same field order as the CompareTo path, but moduleId is compared through the supplied
        /// comparer. The three strings still use ordinal comparison and ignore comp.
        /// </summary>
        internal static int CompareWithComparer(IComparer comp, ModuleEntry self, ModuleEntry other, Unit unitVar)
        {
            int idResult = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Guid>(comp, self.moduleId, other.moduleId);
            if (idResult != 0)
            {
                return idResult;
            }
            int nameResult = string.CompareOrdinal(self.name, other.name);
            if (nameResult != 0)
            {
                return nameResult;
            }
            int publisherResult = string.CompareOrdinal(self.publisher, other.publisher);
            if (publisherResult != 0)
            {
                return publisherResult;
            }
            int versionResult = string.CompareOrdinal(self.version, other.version);
            if (versionResult != 0)
            {
                return versionResult;
            }
            int objectCountResult = CompareCounts(self.objectCount, other.objectCount);
            if (objectCountResult < 0)
            {
                return objectCountResult;
            }
            return CompareTrailingFieldsWithComparer(comp, self, other, objectCountResult, null);
        }

        /// <summary>
        /// Combines fields in reverse declaration order, starting with sourceProvenance and ending
        /// with moduleId. Any reordering changes every hash value, but equality stays intact as
        /// long as the same fields are used.
        /// </summary>
        internal static int ComputeHash(IEqualityComparer comp, ModuleEntry self, Unit unitVar)
        {
            int hash = 0;
            // The enum is cast to its integer value, so the hash depends on the numeric value of
            // each member.
            hash = CombineHash(hash, (int)self.sourceProvenance);
            hash = CombineHash(hash, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<McpData.ModuleOrigin>>(comp, self.origin));
            hash = CombineHash(hash, self.declaredDependencyCount);
            hash = CombineHash(hash, self.dependencyCount);
            hash = CombineHash(hash, self.objectCount);
            // Null strings count as 0. String.GetHashCode is randomized per process on modern
            // .NET, so these hashes must not be persisted or compared across runs.
            hash = CombineHash(hash, self.version == null ? 0 : self.version.GetHashCode());
            hash = CombineHash(hash, self.publisher == null ? 0 : self.publisher.GetHashCode());
            hash = CombineHash(hash, self.name == null ? 0 : self.name.GetHashCode());
            hash = CombineHash(hash, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Guid>(comp, self.moduleId));
            return hash;
        }

        /// <summary>
        /// Uses all nine fields, a wider set than the ordering path walks before handing off. The
        /// strings are checked with string.Equals, which is ordinal and case-sensitive and treats
        /// two nulls as equal. The supplied comparer is used only for moduleId and origin.
        /// </summary>
        internal static bool EqualsWithComparer(ModuleEntry self, ModuleEntry other, IEqualityComparer comp, Unit unitVar)
        {
            // Checks short-circuit left to right, with the cheap Guid check first. A mismatch in
            // moduleId skips every string comparison.
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Guid>(comp, self.moduleId, other.moduleId)
                && string.Equals(self.name, other.name)
                && string.Equals(self.publisher, other.publisher)
                && string.Equals(self.version, other.version)
                && self.objectCount == other.objectCount
                && self.dependencyCount == other.dependencyCount
                && self.declaredDependencyCount == other.declaredDependencyCount
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<McpData.ModuleOrigin>>(comp, self.origin, other.origin)
                && self.sourceProvenance == other.sourceProvenance;
        }

        /// <summary>
        /// Backs the non-comparer Equals(ModuleEntry). A null other is unequal, and the checks
        /// match EqualsWithComparer but use F# default equality for the Guid and the optional
        /// origin.
        /// </summary>
        internal static bool EqualsEntry(ModuleEntry self, ModuleEntry other, Unit unitVar)
        {
            if (other == null)
            {
                return false;
            }
            return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Guid>(self.moduleId, other.moduleId)
                && string.Equals(self.name, other.name)
                && string.Equals(self.publisher, other.publisher)
                && string.Equals(self.version, other.version)
                && self.objectCount == other.objectCount
                && self.dependencyCount == other.dependencyCount
                && self.declaredDependencyCount == other.declaredDependencyCount
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<McpData.ModuleOrigin>>(self.origin, other.origin)
                && self.sourceProvenance == other.sourceProvenance;
        }

        /// <summary>Request to list modules (apps) in the workspace.</summary>
        [Serializable]
        [Description("Request to list modules (apps) in the workspace.")]
        public sealed class Request : IEquatable<Request>, IStructuralEquatable, IComparable<Request>, IComparable, IStructuralComparable
        {
            /// <summary>
            /// Each field is an F# option, and an absent value is None. The constructor stores the
            /// caller's values as they are, with no validation of the regex or paging.
            /// </summary>
            internal FSharpOption<string> nameRegex;
            internal FSharpOption<string> publisherFilter;
            internal FSharpOption<McpPagination.PageOptions> pagingOptions;

            [Description("Optional: RE2 regular expression filtering module names. Not auto-anchored — 'Sales' matches anywhere in the name, '^Microsoft' pins the start. Escape metacharacters to match them literally, e.g. 'Microsoft\\.Sales'.")]
            [JsonPropertyName("nameRegex")]
            [JsonPropertyOrder(0)]
            public FSharpOption<string> NameRegex => nameRegex;

            [Description("Optional: filter by publisher name (case-insensitive exact match).")]
            [JsonPropertyName("publisher")]
            [JsonPropertyOrder(1)]
            public FSharpOption<string> Publisher => publisherFilter;

            [Description("Optional: paging options (limit and offset).")]
            [JsonPropertyName("paging")]
            [JsonPropertyOrder(2)]
            public FSharpOption<McpPagination.PageOptions> Paging => pagingOptions;

            /// <summary>
            /// The publisher argument is stored in publisherFilter and the paging argument in
            /// pagingOptions. Serialization reads them back through the Publisher and Paging
            /// properties under the names "publisher" and "paging".
            /// </summary>
            public Request(FSharpOption<string> nameRegex, FSharpOption<string> publisher, FSharpOption<McpPagination.PageOptions> paging)
            {
                this.nameRegex = nameRegex;
                publisherFilter = publisher;
                pagingOptions = paging;
            }

            public override string ToString()
            {
                return $"Request {{ NameRegex = {this.NameRegex}, Publisher = {this.Publisher}, Paging = {this.Paging} }}";
            }

            /// <summary>
            /// Routes through the comparer overload with F#'s generic comparer, so typed, untyped
            /// and structural comparison share one ordering.
            /// </summary>
            public int CompareTo(Request obj)
            {
                return CompareTo((object)obj, LanguagePrimitives.GenericComparer);
            }

            /// <summary>
            /// The cast throws InvalidCastException when obj is not a Request.
            /// </summary>
            public int CompareTo(object obj)
            {
                return CompareTo((Request)obj);
            }

            /// <summary>
            /// Orders by nameRegex, then publisher, then paging. Each uses F# generic comparison on
            /// the options, where None sorts before Some.
            /// </summary>
            public int CompareTo(object obj, IComparer comp)
            {
                var other = (Request)obj;
                // A null other sorts this instance after it, so nulls come first in an ascending
                // sort.
                if (other == null)
                {
                    return 1;
                }
                int nameResult = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(comp, nameRegex, other.nameRegex);
                if (nameResult != 0)
                {
                    return nameResult;
                }
                int publisherResult = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(comp, publisherFilter, other.publisherFilter);
                if (publisherResult != 0)
                {
                    return publisherResult;
                }
                return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<McpPagination.PageOptions>>(comp, pagingOptions, other.pagingOptions);
            }

            /// <summary>
            /// Hashes in reverse of the comparison order, paging first, so that Equals and
            /// GetHashCode agree on the same three fields.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                int hash = 0;
                hash = CombineHash(hash, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<McpPagination.PageOptions>>(comp, pagingOptions));
                hash = CombineHash(hash, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<string>>(comp, publisherFilter));
                hash = CombineHash(hash, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<string>>(comp, nameRegex));
                return hash;
            }

            public override int GetHashCode()
            {
                return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Equal only when all three options match under comp. A null argument is never equal.
            /// </summary>
            public bool Equals(Request obj, IEqualityComparer comp)
            {
                if (obj == null)
                {
                    return false;
                }
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<string>>(comp, nameRegex, obj.nameRegex)
                    && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<string>>(comp, publisherFilter, obj.publisherFilter)
                    && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<McpPagination.PageOptions>>(comp, pagingOptions, obj.pagingOptions);
            }

            public bool Equals(object obj, IEqualityComparer comp)
            {
                return obj is Request other && Equals(other, comp);
            }

            /// <summary>
            /// Same three checks as the comparer overload, but with F# default equality, which
            /// compares the wrapped strings and page options structurally.
            /// </summary>
            public bool Equals(Request obj)
            {
                if (obj == null)
                {
                    return false;
                }
                return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<string>>(nameRegex, obj.nameRegex)
                    && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<string>>(publisherFilter, obj.publisherFilter)
                    && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<McpPagination.PageOptions>>(pagingOptions, obj.pagingOptions);
            }

            /// <summary>
            /// The type pattern turns null or any non-Request object into false instead of
            /// throwing.
            /// </summary>
            public override bool Equals(object obj)
            {
                return obj is Request other && Equals(other);
            }
        }

        /// <summary>Module (app) summary.</summary>
        [Serializable]
        [Description("Module (app) summary.")]
        public sealed class ModuleEntry : IEquatable<ModuleEntry>, IStructuralEquatable, IComparable<ModuleEntry>, IComparable, IStructuralComparable
        {
            /// <summary>
            /// Backing fields for the serialized properties, all filled only by the constructor in
            /// declaration order. moduleId leads both equality and ordering.
            /// </summary>
            internal Guid moduleId;
            internal string name;
            internal string publisher;
            internal string version;
            internal int objectCount;
            /// <summary>
            /// dependencyCount counts each target once however it was reached, while
            /// declaredDependencyCount counts only manifest entries. The two values can differ, and
            /// nothing here keeps one bounded by the other.
            /// </summary>
            internal int dependencyCount;
            internal int declaredDependencyCount;
            /// <summary>
            /// origin is optional: None serializes as absent or null depending on the serializer
            /// setup. sourceProvenance is a plain enum, so it always has a value.
            /// </summary>
            internal FSharpOption<McpData.ModuleOrigin> origin;
            internal McpData.SourceProvenance sourceProvenance;

            [Description("Unique module identifier (GUID). Use with get_module for full details.")]
            [JsonPropertyName("moduleId")]
            [JsonPropertyOrder(0)]
            public Guid ModuleId => moduleId;

            [Description("Module name.")]
            [JsonPropertyName("name")]
            [JsonPropertyOrder(1)]
            public string Name => name;

            [Description("Module publisher.")]
            [JsonPropertyName("publisher")]
            [JsonPropertyOrder(2)]
            public string Publisher => publisher;

            [Description("Module version.")]
            [JsonPropertyName("version")]
            [JsonPropertyOrder(3)]
            public string Version => version;

            [Description("Number of AL objects in this module.")]
            [JsonPropertyName("objectCount")]
            [JsonPropertyOrder(4)]
            public int ObjectCount => objectCount;

            [Description("Number of modules this module depends on, counting each target once however it was reached: declared in the manifest, implied by its application and platform values, or propagated. Matches the dependency edges get_module_graph draws for this module. See mcp://tools/guide/get_module.")]
            [JsonPropertyName("dependencyCount")]
            [JsonPropertyOrder(5)]
            public int DependencyCount => dependencyCount;

            [Description("Number of dependencies listed in the manifest's dependencies array.")]
            [JsonPropertyName("declaredDependencyCount")]
            [JsonPropertyOrder(6)]
            public int DeclaredDependencyCount => declaredDependencyCount;

            [Description("Where this module was discovered (Workspace, Package, or PackageCache). Use as the value for the 'moduleOrigins' filter on find_symbols.")]
            [JsonPropertyName("origin")]
            [JsonPropertyOrder(7)]
            public FSharpOption<McpData.ModuleOrigin> Origin => origin;

            [Description("Whether this module's objects carry real AL source or only symbol metadata (declarations and signatures, no procedure bodies). 'origin' does not answer this — a Package or PackageCache module may be either. A module reporting SymbolsUnavailable has no AL source in its package, so get_source_code and object_to_source return symbol metadata for its objects — do not read an empty procedure body as 'does nothing'.")]
            [JsonPropertyName("sourceProvenance")]
            [JsonPropertyOrder(8)]
            public McpData.SourceProvenance SourceProvenance => sourceProvenance;

            /// <summary>
            /// Stores every argument without checks. Null strings and negative counts are kept as
            /// given, and the comparison helpers tolerate null strings.
            /// </summary>
            public ModuleEntry(Guid moduleId, string name, string publisher, string version, int objectCount, int dependencyCount, int declaredDependencyCount, FSharpOption<McpData.ModuleOrigin> origin, McpData.SourceProvenance sourceProvenance)
            {
                this.moduleId = moduleId;
                this.name = name;
                this.publisher = publisher;
                this.version = version;
                this.objectCount = objectCount;
                this.dependencyCount = dependencyCount;
                this.declaredDependencyCount = declaredDependencyCount;
                this.origin = origin;
                this.sourceProvenance = sourceProvenance;
            }

            public override string ToString()
            {
                return $"ModuleEntry {{ ModuleId = {this.ModuleId}, Name = {this.Name}, Publisher = {this.Publisher}, Version = {this.Version}, ObjectCount = {this.ObjectCount}, DependencyCount = {this.DependencyCount}, DeclaredDependencyCount = {this.DeclaredDependencyCount}, Origin = {this.Origin}, SourceProvenance = {this.SourceProvenance} }}";
            }

            /// <summary>
            /// A null obj returns 1. Otherwise the ids are compared with F#'s generic comparer, and
            /// a negative result ends the comparison here. A zero or positive result goes to
            /// CompareRemainingFields, which returns a positive value as is. For example, two
            /// entries with equal ids give 0 and are then ordered by name.
            /// </summary>
            public int CompareTo(ModuleEntry obj)
            {
                if (obj == null)
                {
                    return 1;
                }
                int idResult = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Guid>(LanguagePrimitives.GenericComparer, moduleId, obj.moduleId);
                if (idResult < 0)
                {
                    return idResult;
                }
                return CompareRemainingFields(this, obj, idResult, null);
            }

            public int CompareTo(object obj)
            {
                return CompareTo((ModuleEntry)obj);
            }

            /// <summary>
            /// Rejects null with 1, then hands the cast entry to CompareWithComparer. That method
            /// starts again from moduleId using comp instead of the default comparer.
            /// </summary>
            public int CompareTo(object obj, IComparer comp)
            {
                var other = (ModuleEntry)obj;
                if (other == null)
                {
                    return 1;
                }
                return CompareWithComparer(comp, this, other, null);
            }

            /// <summary>
            /// Delegates to ComputeHash, so both GetHashCode overloads produce the same
            /// reverse-order field mix.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                return ComputeHash(comp, this, null);
            }

            public override int GetHashCode()
            {
                return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Null is unequal. Otherwise all nine fields are compared under comp through
            /// EqualsWithComparer.
            /// </summary>
            public bool Equals(ModuleEntry obj, IEqualityComparer comp)
            {
                if (obj == null)
                {
                    return false;
                }
                return EqualsWithComparer(this, obj, comp, null);
            }

            public bool Equals(object obj, IEqualityComparer comp)
            {
                return obj is ModuleEntry other && Equals(other, comp);
            }

            /// <summary>
            /// EqualsEntry performs its own null check, so no guard is needed here.
            /// </summary>
            public bool Equals(ModuleEntry obj)
            {
                return EqualsEntry(this, obj, null);
            }

            public override bool Equals(object obj)
            {
                return obj is ModuleEntry other && Equals(other);
            }
        }

        /// <summary>Result of the list modules query.</summary>
        [Serializable]
        [Description("Result of the list modules query.")]
        public sealed class ListModulesResult : IEquatable<ListModulesResult>, IStructuralEquatable, IComparable<ListModulesResult>, IComparable, IStructuralComparable
        {
            /// <summary>
            /// pagination is the first serialized property and the first compared. modules is an
            /// immutable F# list of entries for the current page.
            /// </summary>
            internal McpPagination.PageResult pagination;
            internal FSharpList<ModuleEntry> modules;

            [Description("Pagination metadata.")]
            [JsonPropertyName("pagination")]
            [JsonPropertyOrder(0)]
            public McpPagination.PageResult Pagination => pagination;

            [Description("List of modules matching the query.")]
            [JsonPropertyName("modules")]
            [JsonPropertyOrder(1)]
            public FSharpList<ModuleEntry> Modules => modules;

            public ListModulesResult(McpPagination.PageResult pagination, FSharpList<ModuleEntry> modules)
            {
                this.pagination = pagination;
                this.modules = modules;
            }

            public override string ToString()
            {
                return $"ListModulesResult {{ Pagination = {this.Pagination}, Modules = {this.Modules} }}";
            }

            /// <summary>
            /// Uses the generic comparer path so that all three CompareTo overloads agree.
            /// </summary>
            public int CompareTo(ListModulesResult obj)
            {
                return CompareTo((object)obj, LanguagePrimitives.GenericComparer);
            }

            public int CompareTo(object obj)
            {
                return CompareTo((ListModulesResult)obj);
            }

            /// <summary>
            /// Null sorts first. Otherwise pagination decides, and the module lists are compared
            /// only when pagination ties.
            /// </summary>
            public int CompareTo(object obj, IComparer comp)
            {
                var other = (ListModulesResult)obj;
                if (other == null)
                {
                    return 1;
                }
                // Calls the page result's own structural comparison with comp, so the pagination
                // ordering is defined by that type.
                int paginationResult = pagination.CompareTo((object)other.pagination, comp);
                if (paginationResult != 0)
                {
                    return paginationResult;
                }
                // An F# list compares element by element with comp, falling back to ModuleEntry
                // ordering for each pair. When one list is a prefix of the other, the shorter list
                // sorts first.
                return modules.CompareTo((object)other.modules, comp);
            }

            /// <summary>
            /// Mixes the list hash first and the pagination hash second, the reverse of the
            /// comparison order. Each part hashes with comp, so every ModuleEntry contributes
            /// through its own GetHashCode(comp).
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                int hash = 0;
                hash = CombineHash(hash, modules.GetHashCode(comp));
                hash = CombineHash(hash, pagination.GetHashCode(comp));
                return hash;
            }

            public override int GetHashCode()
            {
                return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            public bool Equals(ListModulesResult obj, IEqualityComparer comp)
            {
                if (obj == null)
                {
                    return false;
                }
                // Compares pagination before the module list, so a page-metadata mismatch skips
                // the element-by-element list check.
                return pagination.Equals(obj.pagination, comp)
                    && modules.Equals((object)obj.modules, comp);
            }

            public bool Equals(object obj, IEqualityComparer comp)
            {
                return obj is ListModulesResult other && Equals(other, comp);
            }

            /// <summary>
            /// Null is unequal. Otherwise the result is equal when pagination matches by its own
            /// Equals and the lists match element by element under F# default equality.
            /// </summary>
            public bool Equals(ListModulesResult obj)
            {
                if (obj == null)
                {
                    return false;
                }
                return pagination.Equals(obj.pagination)
                    && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpList<ModuleEntry>>(modules, obj.modules);
            }

            public override bool Equals(object obj)
            {
                return obj is ListModulesResult other && Equals(other);
            }
        }
    }
}
