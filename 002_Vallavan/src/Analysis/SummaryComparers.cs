/*
 * Implements ordering, equality and hashing for DiagnosticsSummaryInfo records, and ordering for
 * UnresolvedModuleEntry and NestedProjectEntry. Each comparer checks fields in a fixed sequence
 * and returns the first nonzero result, so earlier fields outrank later ones. The diagnostics
 * ordering is split into a head method that compares counts and a tail method that goes on with
 * flags, the nested project count and the sections list. CompareDiagnostics passes its last
 * partial result into CompareDiagnosticsTail as n. The comparer-taking variants hand the supplied
 * IComparer or IEqualityComparer down to the F# list holding the sections; the others use F#
 * generic comparison or equality.
 */
using Vallavan.Services.ModelContextProtocol.Resources;
namespace Analysis
{
    internal static class SummaryComparers
    {
        /// <summary>
        /// Continues the ordering begun by CompareDiagnostics. A positive n is returned at once.
        /// Otherwise the keys are hasDiagnosticIssues, nestedProjectCount, hasNestedProjectIssues,
        /// then sections. CompareDiagnostics returns early on a negative result, so from that
        /// caller n is only 0 or 1.
        /// </summary>
        internal static int
        CompareDiagnosticsTail(DiagnosticsSummaryInfo @this,
            DiagnosticsSummaryInfo obj,
            int n,
            Microsoft.FSharp.Core.Unit unitVar)
        {
            if (n > 0)
            {
                return n;
            }
            int issueOrder;
            System.Collections.IComparer comparer =
                Microsoft.FSharp.Core.
                    LanguagePrimitives.
                    GenericComparer;
            bool thisFlag = false;
            bool otherFlag = false;
            thisFlag =
                @this.hasDiagnosticIssues;
            otherFlag =
                obj.hasDiagnosticIssues;
            // Bool difference: false against true gives 0 - 1 = -1, so a summary without
            // diagnostic issues sorts before one with them.
            issueOrder = (thisFlag ? 1 : 0) -
                (otherFlag ? 1 : 0);
            if (issueOrder < 0)
            {
                return issueOrder;
            }
            if (issueOrder > 0)
            {
                return issueOrder;
            }
            comparer =
                Microsoft.FSharp.Core.
                    LanguagePrimitives.
                    GenericComparer;
            int countOrder = 0;
            int thisCount = 0;
            int otherCount = 0;
            thisCount =
                @this.nestedProjectCount;
            otherCount =
                obj.nestedProjectCount;
            // Sign built from two comparisons instead of a subtraction, so it stays in -1..1 and
            // cannot overflow even for extreme counts; 3 against 7 gives 0 - 1 = -1.
            countOrder =
                (thisCount >
                     otherCount
                     ? 1
                     :
                     0)
                    -
                    (thisCount <
                         otherCount
                         ? 1
                         :
                         0);
            if (countOrder < 0)
            {
                return countOrder;
            }
            if (countOrder > 0)
            {
                return countOrder;
            }
            comparer =
                Microsoft.FSharp.Core.
                    LanguagePrimitives.
                    GenericComparer;
            thisFlag =
                @this.hasNestedProjectIssues;
            otherFlag =
                obj.hasNestedProjectIssues;
            // thisCount is reused here to hold the hasNestedProjectIssues flag difference, not a
            // count.
            thisCount = (thisFlag ? 1 : 0) -
                (otherFlag ? 1 : 0);
            if (thisCount < 0)
            {
                return thisCount;
            }
            if (thisCount > 0)
            {
                return thisCount;
            }
            comparer =
                Microsoft.FSharp.Core.
                    LanguagePrimitives.
                    GenericComparer;
            // Sections is the last key; F# list comparison goes element by element, and a list
            // that is a prefix of the other sorts first.
            Microsoft.FSharp.Collections.FSharpList<string> thisSections =
                @this.sections;
            Microsoft.FSharp.Collections.FSharpList<string> otherSections =
                obj.sections;
            return
            thisSections.CompareTo(
            (
            object)
            otherSections,
            comparer);
        }
        /// <summary>
        /// Head of the generic-comparer ordering. It compares fileCount, unresolvedModuleCount and
        /// runtimePackageDiscoveryCount by sign, then the hasCodeGraphTranslationIssues flag, and
        /// then delegates to CompareDiagnosticsTail. Example: file counts are equal and unresolved
        /// module counts are 2 against 5, so the result is -1 and no later field is read.
        /// </summary>
        internal static int
        CompareDiagnostics(DiagnosticsSummaryInfo @this,
            DiagnosticsSummaryInfo obj,
            Microsoft.FSharp.Core.Unit unitVar)
        {
            System.Collections.IComparer comparer =
                Microsoft.FSharp.Core.
                    LanguagePrimitives.
                    GenericComparer;
            int fileOrder = 0;
            int first = 0;
            int second = 0;
            first =
                @this.fileCount;
            second =
                obj.fileCount;
            fileOrder =
                (first >
                     second
                     ? 1
                     :
                     0)
                    -
                    (first <
                         second
                         ? 1
                         :
                         0);
            if (fileOrder < 0)
            {
                return fileOrder;
            }
            if (fileOrder > 0)
            {
                return fileOrder;
            }
            comparer =
                Microsoft.FSharp.Core.
                    LanguagePrimitives.
                    GenericComparer;
            second =
                @this.unresolvedModuleCount;
            int third =
                obj.unresolvedModuleCount;
            first =
                (second >
                     third
                     ? 1
                     :
                     0)
                    -
                    (second <
                         third
                         ? 1
                         :
                         0);
            if (first < 0)
            {
                return first;
            }
            if (first > 0)
            {
                return first;
            }
            comparer =
                Microsoft.FSharp.Core.
                    LanguagePrimitives.
                    GenericComparer;
            third =
                @this.runtimePackageDiscoveryCount;
            int fourth =
                obj.runtimePackageDiscoveryCount;
            second =
                (third >
                     fourth
                     ? 1
                     :
                     0)
                    -
                    (third <
                         fourth
                         ? 1
                         :
                         0);
            if (second < 0)
            {
                return second;
            }
            if (second > 0)
            {
                return second;
            }
            comparer =
                Microsoft.FSharp.Core.
                    LanguagePrimitives.
                    GenericComparer;
            bool thisFlag = false;
            bool otherFlag = false;
            thisFlag =
                @this.hasCodeGraphTranslationIssues;
            otherFlag =
                obj.hasCodeGraphTranslationIssues;
            // third now holds the code graph flag difference. -1 returns here. 0 or 1 goes to the
            // tail as n, which returns 1 immediately and treats 0 as a tie to break.
            third =
                (thisFlag ? 1 : 0) -
                    (otherFlag ? 1 : 0);
            if (third < 0)
            {
                return third;
            }
            return
            CompareDiagnosticsTail(
            @this,
            obj,
            third,
            null);
        }
        /// <summary>
        /// Tail of the comparer-aware ordering. It takes no partial result and compares
        /// hasCodeGraphTranslationIssues itself first. It then compares hasDiagnosticIssues,
        /// nestedProjectCount and hasNestedProjectIssues, and finally sections using comp.
        /// </summary>
        internal static int
        CompareDiagnosticsTailWithComparer(System.Collections.IComparer
                comp,
            DiagnosticsSummaryInfo
                @this,
            DiagnosticsSummaryInfo
                objTemp,
            Microsoft.FSharp.Core.Unit
                unitVar)
        {
            int graphOrder;
            bool thisFlag = false;
            bool otherFlag = false;
            thisFlag =
                @this.hasCodeGraphTranslationIssues;
            otherFlag =
                objTemp.hasCodeGraphTranslationIssues;
            graphOrder =
            (thisFlag ? 1 : 0) -
                (otherFlag ? 1 : 0);
            if (graphOrder < 0)
            {
                return graphOrder;
            }
            if (graphOrder > 0)
            {
                return graphOrder;
            }
            thisFlag =
                @this.hasDiagnosticIssues;
            otherFlag =
                objTemp.hasDiagnosticIssues;
            int issueOrder = (thisFlag ? 1 : 0) -
                (otherFlag ? 1 : 0);
            if (issueOrder < 0)
            {
                return issueOrder;
            }
            if (issueOrder > 0)
            {
                return issueOrder;
            }
            int countOrder = 0;
            int thisCount = 0;
            int otherCount = 0;
            thisCount =
                @this.nestedProjectCount;
            otherCount =
                objTemp.nestedProjectCount;
            countOrder =
                (thisCount >
                     otherCount
                     ? 1
                     :
                     0)
                    -
                    (thisCount <
                         otherCount
                         ? 1
                         :
                         0);
            if (countOrder < 0)
            {
                return countOrder;
            }
            if (countOrder > 0)
            {
                return countOrder;
            }
            thisFlag =
                @this.hasNestedProjectIssues;
            otherFlag =
                objTemp.hasNestedProjectIssues;
            thisCount = (thisFlag ? 1 : 0) -
                (otherFlag ? 1 : 0);
            if (thisCount < 0)
            {
                return thisCount;
            }
            if (thisCount > 0)
            {
                return thisCount;
            }
            Microsoft.FSharp.Collections.FSharpList<string> thisSections =
                @this.sections;
            Microsoft.FSharp.Collections.FSharpList<string> otherSections =
                objTemp.sections;
            // comp is given to the list comparison, so each string element is ordered by the
            // caller's comparer rather than by the F# default.
            return
            thisSections.CompareTo(
            (
            object)
            otherSections,
            comp);
        }
        /// <summary>
        /// Head of the comparer-aware ordering. It compares errorCount, fileCount,
        /// unresolvedModuleCount and runtimePackageDiscoveryCount, each by sign, then hands ties to
        /// CompareDiagnosticsTailWithComparer. Example: error counts 4 against 1 give 1 without
        /// reading any other field.
        /// </summary>
        internal static int
        CompareDiagnosticsWithComparer(System.Collections.IComparer
                comp,
            DiagnosticsSummaryInfo
                @this,
            DiagnosticsSummaryInfo
                objTemp,
            Microsoft.FSharp.Core.Unit
                unitVar)
        {
            int order = 0;
            int first = 0;
            int second = 0;
            first =
                @this.errorCount;
            second =
                objTemp.errorCount;
            order =
            (first >
                 second
                 ? 1
                 :
                 0)
                -
                (first <
                     second
                     ? 1
                     :
                     0);
            if (order < 0)
            {
                return order;
            }
            if (order > 0)
            {
                return order;
            }
            second =
                @this.fileCount;
            int third =
                objTemp.fileCount;
            first =
                (second >
                     third
                     ? 1
                     :
                     0)
                    -
                    (second <
                         third
                         ? 1
                         :
                         0);
            if (first < 0)
            {
                return first;
            }
            if (first > 0)
            {
                return first;
            }
            third =
                @this.unresolvedModuleCount;
            int fourth =
                objTemp.unresolvedModuleCount;
            second =
                (third >
                     fourth
                     ? 1
                     :
                     0)
                    -
                    (third <
                         fourth
                         ? 1
                         :
                         0);
            if (second < 0)
            {
                return second;
            }
            if (second > 0)
            {
                return second;
            }
            fourth =
                @this.runtimePackageDiscoveryCount;
            int fifth =
                objTemp.runtimePackageDiscoveryCount;
            third =
                (fourth >
                     fifth
                     ? 1
                     :
                     0)
                    -
                    (fourth <
                         fifth
                         ? 1
                         :
                         0);
            if (third < 0)
            {
                return third;
            }
            if (third > 0)
            {
                return third;
            }
            return
            CompareDiagnosticsTailWithComparer(
            comp,
            @this,
            objTemp,
            null);
        }
        /// <summary>
        /// Folds the same nine fields that DiagnosticsEqualsWithComparer checks into one int,
        /// starting from 0 and going from sections back to errorCount. Each step computes
        /// -1640531527 + value + (hash &lt;&lt; 6) + (hash &gt;&gt; 2), so the order of the steps
        /// changes the result. Booleans add 0 or 1. Equal records give equal hashes when the same
        /// comp serves both hashing and equality.
        /// </summary>
        internal static int
        DiagnosticsHashCode(System.Collections.IEqualityComparer
                comp,
            DiagnosticsSummaryInfo
                @this,
            Microsoft.FSharp.Core.Unit
                unitVar)
        {
            int hash =
                0;
            int value =
                0;
            // hash is still 0 here, so both shift terms vanish and this step is just the constant
            // plus the hash of sections.
            hash = -1640531527 +
                (
                @this.sections.GetHashCode(
                comp) + ((hash << 6) +
                             (hash >> 2)));
            // hash >> 2 is an arithmetic shift on int, so a negative running hash keeps its sign
            // in that term.
            hash = -1640531527 +
                (
                ((@this.hasNestedProjectIssues ? 1 : 0) +
                     ((hash << 6) + (hash >> 2))));
            value = 0;
            value =
                @this.nestedProjectCount;
            hash =
            -1640531527 +
                (value + ((hash << 6) +
                         (hash >> 2)));
            hash = -1640531527 +
                (
                ((@this.hasDiagnosticIssues ? 1 : 0) +
                     ((hash << 6) + (hash >> 2))));
            hash = -1640531527 +
                (
                ((@this.hasCodeGraphTranslationIssues ? 1 : 0) +
                     ((hash << 6) + (hash >> 2))));
            value = 0;
            value =
                @this.runtimePackageDiscoveryCount;
            hash =
            -1640531527 +
                (value + ((hash << 6) +
                         (hash >> 2)));
            value = 0;
            value =
                @this.unresolvedModuleCount;
            hash =
            -1640531527 +
                (value + ((hash << 6) +
                         (hash >> 2)));
            value = 0;
            value =
                @this.fileCount;
            hash =
            -1640531527 +
                (value + ((hash << 6) +
                         (hash >> 2)));
            value = 0;
            value =
                @this.errorCount;
            hash =
            -1640531527 +
                (value + ((hash << 6) +
                         (hash >> 2)));
            return hash;
        }
        /// <summary>
        /// Field-by-field equality that stops at the first mismatch. The integer and bool fields
        /// are compared directly, and only sections goes through comp. obj is read without a null
        /// check, so callers must pass a non-null summary.
        /// </summary>
        internal static bool
        DiagnosticsEqualsWithComparer(DiagnosticsSummaryInfo
                @this,
            DiagnosticsSummaryInfo obj,
            System.Collections.IEqualityComparer
                comp,
            Microsoft.FSharp.Core.Unit
                unitVar) =>
            ((@this.errorCount ==
              obj.errorCount) &&
             (@this.fileCount ==
              obj.fileCount)) &&
            ((@this.unresolvedModuleCount ==
              obj.unresolvedModuleCount)
             &&
             ((@this.runtimePackageDiscoveryCount ==
               obj.runtimePackageDiscoveryCount) &&
              ((@this.hasCodeGraphTranslationIssues ==
                obj.hasCodeGraphTranslationIssues)
               &&
               ((@this.hasDiagnosticIssues ==
                 obj.hasDiagnosticIssues)
                &&
                ((@this.nestedProjectCount ==
                  obj.nestedProjectCount
                  ) &&
                 ((@this.hasNestedProjectIssues ==
                   obj.hasNestedProjectIssues)
                  &&
                  @this.sections.Equals(
                  (
                  object)
                  obj.sections,
                  comp)))))));

        /// <summary>
        /// Same field checks, but a null obj yields false, and sections uses F# generic structural
        /// equality instead of a supplied comparer. The scalar comparisons come first, so the list
        /// is walked only when every other field matches.
        /// </summary>
        internal static bool
        DiagnosticsEquals(DiagnosticsSummaryInfo
                @this,
            DiagnosticsSummaryInfo
                obj,
            Microsoft.FSharp.Core.Unit
                unitVar) =>
            (obj !=
             null) &&
            ((@this.errorCount ==
              obj.errorCount) &&
             ((@this.fileCount
               ==
               obj.fileCount)
              && ((@this.unresolvedModuleCount
                   ==
                   obj.unresolvedModuleCount)
                  &&
                  ((@this.runtimePackageDiscoveryCount ==
                    obj.runtimePackageDiscoveryCount) &&
                   ((@this.hasCodeGraphTranslationIssues ==
                     obj.hasCodeGraphTranslationIssues)
                    &&
                    ((@this.hasDiagnosticIssues ==
                      obj.hasDiagnosticIssues)
                     &&
                     ((@this.nestedProjectCount ==
                       obj.nestedProjectCount
                       ) &&
                      ((@this.hasNestedProjectIssues ==
                        obj.hasNestedProjectIssues)
                       &&
                       Microsoft.FSharp.Core.
                           LanguagePrimitives.
                           HashCompare.
                           GenericEqualityERIntrinsic(
                       @this.sections,
                       obj.sections)))))))));

        /// <summary>
        /// Orders by moduleId, publisherName, moduleName and moduleVersion with ordinal comparison,
        /// then by usedByModuleIds through F# generic comparison. Ordinal means code-unit order:
        /// "Zeta" sorts before "alpha" because 'Z' is 90 and 'a' is 97, and a null string sorts
        /// before any non-null one. CompareOrdinal results are returned unchanged and need not be
        /// -1 or 1, so callers should test only the sign.
        /// </summary>
        internal static int
        CompareUnresolvedModules(UnresolvedModuleEntry @this,
            UnresolvedModuleEntry obj,
            Microsoft.FSharp.Core.Unit unitVar)
        {
            System.Collections.IComparer comparer =
                Microsoft.FSharp.Core.
                    LanguagePrimitives.
                    GenericComparer;
            int idOrder =
                string.CompareOrdinal(
                @this.moduleId,
                obj.moduleId);
            if (idOrder != 0)
            {
                return idOrder;
            }
            int publisherOrder =
                string.CompareOrdinal(
                @this.publisherName,
                obj.publisherName);
            if (publisherOrder != 0)
            {
                return publisherOrder;
            }
            int nameOrder =
                string.CompareOrdinal(
                @this.moduleName,
                obj.moduleName);
            if (nameOrder != 0)
            {
                return nameOrder;
            }
            // Versions compare as text, so "10.0" sorts before "9.0" because '1' precedes '9'.
            int versionOrder =
                string.CompareOrdinal(
                @this.moduleVersion,
                obj.moduleVersion);
            if (versionOrder != 0)
            {
                return versionOrder;
            }
            return
            @this.usedByModuleIds.CompareTo(
            (
            object)
            obj.usedByModuleIds,
            comparer);
        }
        /// <summary>
        /// Same key order as CompareUnresolvedModules; only the final usedByModuleIds comparison
        /// uses comp.
        /// </summary>
        internal static int
        CompareUnresolvedModulesWithComparer(System.Collections.IComparer
                comp,
            UnresolvedModuleEntry
                @this,
            UnresolvedModuleEntry
                objTemp,
            Microsoft.FSharp.Core.Unit
                unitVar)
        {
            int idOrder =
                string.CompareOrdinal(
                @this.moduleId,
                objTemp.moduleId);
            if (idOrder != 0)
            {
                return idOrder;
            }
            int publisherOrder =
                string.CompareOrdinal(
                @this.publisherName,
                objTemp.publisherName);
            if (publisherOrder != 0)
            {
                return publisherOrder;
            }
            int nameOrder =
                string.CompareOrdinal(
                @this.moduleName,
                objTemp.moduleName);
            if (nameOrder != 0)
            {
                return nameOrder;
            }
            int versionOrder =
                string.CompareOrdinal(
                @this.moduleVersion,
                objTemp.moduleVersion);
            if (versionOrder != 0)
            {
                return versionOrder;
            }
            return
            @this.usedByModuleIds.CompareTo(
            (
            object)
            objTemp.usedByModuleIds,
            comp);
        }
        /// <summary>
        /// Orders by parentDirectory and nestedJsonPath ordinally, then containsAlFiles and
        /// hasPackageRefs with false before true, then advisorySeverity ordinally. Paths compare as
        /// raw text, so letter case and separator characters affect the order.
        /// </summary>
        internal static int
        CompareNestedProjects(NestedProjectEntry @this,
            NestedProjectEntry obj,
            Microsoft.FSharp.Core.Unit unitVar)
        {
            int directoryOrder =
                string.CompareOrdinal(
                @this.parentDirectory,
                obj.parentDirectory);
            if (directoryOrder != 0)
            {
                return directoryOrder;
            }
            int pathOrder =
                string.CompareOrdinal(
                @this.nestedJsonPath,
                obj.nestedJsonPath);
            if (pathOrder != 0)
            {
                return pathOrder;
            }
            // Flag difference: false against true gives 0 - 1 = -1.
            int filesOrder =
                (@this.containsAlFiles ? 1 : 0) -
                    (obj.containsAlFiles ? 1 : 0);
            if (filesOrder != 0)
            {
                return filesOrder;
            }
            int refsOrder =
                (@this.hasPackageRefs ? 1 : 0) -
                    (obj.hasPackageRefs ? 1 : 0);
            if (refsOrder != 0)
            {
                return refsOrder;
            }
            // advisorySeverity is compared as text rather than by any ranking, so its order is
            // plain code-unit order.
            return
            string.CompareOrdinal(
            @this.advisorySeverity,
            obj.advisorySeverity);
        }
        /// <summary>
        /// Same keys in the same order as CompareNestedProjects, so both return the same result for
        /// the same pair.
        /// </summary>
        internal static int
        CompareNestedProjectEntries(NestedProjectEntry @this,
            NestedProjectEntry objTemp,
            Microsoft.FSharp.Core.Unit unitVar)
        {
            int directoryOrder =
                string.CompareOrdinal(
                @this.parentDirectory,
                objTemp.parentDirectory);
            if (directoryOrder != 0)
            {
                return directoryOrder;
            }
            int pathOrder =
                string.CompareOrdinal(
                @this.nestedJsonPath,
                objTemp.nestedJsonPath);
            if (pathOrder != 0)
            {
                return pathOrder;
            }
            int filesOrder =
                (@this.containsAlFiles ? 1 : 0) -
                    (objTemp.containsAlFiles ? 1 : 0);
            if (filesOrder != 0)
            {
                return filesOrder;
            }
            int refsOrder =
                (@this.hasPackageRefs ? 1 : 0) -
                    (objTemp.hasPackageRefs ? 1 : 0);
            if (refsOrder != 0)
            {
                return refsOrder;
            }
            return
            string.CompareOrdinal(
            @this.advisorySeverity,
            objTemp.advisorySeverity);
        }
    }
}
