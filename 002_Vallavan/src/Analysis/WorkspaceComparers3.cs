/*
 * Orders workspace diagnostic records field by field and checks advisory lists for error or
 * warning severities. Each comparison checks fields in a fixed order, returning the first nonzero
 * result and moving to the next field only on a tie. Strings compare ordinally, booleans put false
 * before true, and lists compare element by element through FSharpList.CompareTo. The summary
 * comparers compare lists of the module and advisory records, so their results rest on how those
 * element types compare.
 */
namespace Analysis;

internal static class WorkspaceComparers3
{
    /// <summary>
    /// Orders two UnresolvedModuleInfo values by moduleId, then publisher, moduleName,
    /// moduleVersion and last usedByModuleIds, using the shared F# GenericComparer for the Guid and
    /// list steps.
    /// </summary>
    internal static int CompareUnresolvedModules(global::Vallavan.Services.WorkspaceQuery.UnresolvedModuleInfo @this, global::Vallavan.Services.WorkspaceQuery.UnresolvedModuleInfo obj, global::Microsoft.FSharp.Core.Unit unitVar)
    {
        // A nonzero result here is returned unchanged, so the string fields are only read when the
        // two Guids are equal.
        int i = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<global::System.Guid>(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, @this.moduleId, obj.moduleId);
        if (i < 0) {
            return i;
        } else if (i > 0) {
            return i;
        } else {
            // The comparer is fetched here because only the final list comparison uses it; the
            // string steps ignore it.
            global::System.Collections.IComparer genericComparer = global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
            // CompareOrdinal compares UTF-16 code units, so case and culture matter ("a" sorts
            // after "Z"), and a null string sorts before any non-null one. Its magnitude is not
            // limited to 1, so callers should test only the sign.
            int num = string.CompareOrdinal(@this.publisher, obj.publisher);
            if (num < 0) {
                return num;
            } else if (num > 0) {
                return num;
            } else {
                int num2 = string.CompareOrdinal(@this.moduleName, obj.moduleName);
                if (num2 < 0) {
                    return num2;
                } else if (num2 > 0) {
                    return num2;
                } else {
                    int num3 = string.CompareOrdinal(@this.moduleVersion, obj.moduleVersion);
                    if (num3 < 0) {
                        return num3;
                    } else if (num3 > 0) {
                        return num3;
                    } else {
                        // Reached only when every scalar field ties.
                        global::Microsoft.FSharp.Collections.FSharpList<global::System.Guid> list = @this.usedByModuleIds;
                        global::Microsoft.FSharp.Collections.FSharpList<global::System.Guid> obj2 = obj.usedByModuleIds;
                        // Lists compare element by element, and a list that is a strict prefix of
                        // the other sorts first, e.g. [g1] before [g1; g2].
                        return list.CompareTo(obj2, genericComparer);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Same field order as CompareUnresolvedModules, but the Guid and list steps use the comparer
    /// the caller passes in, while the string fields stay ordinal regardless of comp.
    /// </summary>
    internal static int CompareUnresolvedModulesWithComparer(global::System.Collections.IComparer comp, global::Vallavan.Services.WorkspaceQuery.UnresolvedModuleInfo @this, global::Vallavan.Services.WorkspaceQuery.UnresolvedModuleInfo objTemp, global::Microsoft.FSharp.Core.Unit unitVar)
    {
        // The caller's comparer decides the Guid order here.
        int i = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<global::System.Guid>(comp, @this.moduleId, objTemp.moduleId);
        if (i < 0) {
            return i;
        } else if (i > 0) {
            return i;
        } else {
            int num = string.CompareOrdinal(@this.publisher, objTemp.publisher);
            if (num < 0) {
                return num;
            } else if (num > 0) {
                return num;
            } else {
                int num2 = string.CompareOrdinal(@this.moduleName, objTemp.moduleName);
                if (num2 < 0) {
                    return num2;
                } else if (num2 > 0) {
                    return num2;
                } else {
                    int num3 = string.CompareOrdinal(@this.moduleVersion, objTemp.moduleVersion);
                    if (num3 < 0) {
                        return num3;
                    } else if (num3 > 0) {
                        return num3;
                    } else {
                        global::Microsoft.FSharp.Collections.FSharpList<global::System.Guid> list = @this.usedByModuleIds;
                        global::Microsoft.FSharp.Collections.FSharpList<global::System.Guid> obj = objTemp.usedByModuleIds;
                        // comp is passed down to the per-element Guid comparisons of
                        // usedByModuleIds.
                        return list.CompareTo(obj, comp);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Orders NestedProjectAdvisoryInfo by parentModuleDirectory, nestedAppJsonFilePath,
    /// hasAlFiles, hasPackageReferences, then severity; every step is ordinal or boolean, so no
    /// comparer is needed.
    /// </summary>
    internal static int CompareNestedProjectAdvisories(global::Vallavan.Services.WorkspaceQuery.NestedProjectAdvisoryInfo @this, global::Vallavan.Services.WorkspaceQuery.NestedProjectAdvisoryInfo obj, global::Microsoft.FSharp.Core.Unit unitVar)
    {
        // Advisories under the same parent directory end up next to each other in a sorted list
        // because the directory is compared first.
        int num = string.CompareOrdinal(@this.parentModuleDirectory, obj.parentModuleDirectory);
        if (num < 0) {
            return num;
        } else if (num > 0) {
            return num;
        } else {
            int num2 = string.CompareOrdinal(@this.nestedAppJsonFilePath, obj.nestedAppJsonFilePath);
            if (num2 < 0) {
                return num2;
            } else if (num2 > 0) {
                return num2;
            } else {
                bool flag = @this.hasAlFiles;
                bool flag2 = obj.hasAlFiles;
                // Maps each flag to 0 or 1 and subtracts, so false vs true gives -1 and true vs
                // false gives 1; only equal flags let the comparison continue.
                int num3 = ((flag ? 1 : 0) - (flag2 ? 1 : 0));
                if (num3 < 0) {
                    return num3;
                } else if (num3 > 0) {
                    return num3;
                } else {
                    flag = @this.hasPackageReferences;
                    flag2 = obj.hasPackageReferences;
                    int num4 = ((flag ? 1 : 0) - (flag2 ? 1 : 0));
                    if (num4 < 0) {
                        return num4;
                    } else if (num4 > 0) {
                        return num4;
                    } else {
                        // Severity is the last tie-breaker and its ordinal result is returned
                        // directly, so two advisories that differ only in severity order as their
                        // strings do.
                        return string.CompareOrdinal(@this.severity, obj.severity);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Uses the same field order and rules as CompareNestedProjectAdvisories, so both give
    /// identical results for the same pair.
    /// </summary>
    internal static int CompareNestedProjectAdvisoriesDefault(global::Vallavan.Services.WorkspaceQuery.NestedProjectAdvisoryInfo @this, global::Vallavan.Services.WorkspaceQuery.NestedProjectAdvisoryInfo objTemp, global::Microsoft.FSharp.Core.Unit unitVar)
    {
        int num = string.CompareOrdinal(@this.parentModuleDirectory, objTemp.parentModuleDirectory);
        if (num < 0) {
            return num;
        } else if (num > 0) {
            return num;
        } else {
            int num2 = string.CompareOrdinal(@this.nestedAppJsonFilePath, objTemp.nestedAppJsonFilePath);
            if (num2 < 0) {
                return num2;
            } else if (num2 > 0) {
                return num2;
            } else {
                bool flag = @this.hasAlFiles;
                bool flag2 = objTemp.hasAlFiles;
                int num3 = ((flag ? 1 : 0) - (flag2 ? 1 : 0));
                if (num3 < 0) {
                    return num3;
                } else if (num3 > 0) {
                    return num3;
                } else {
                    flag = @this.hasPackageReferences;
                    flag2 = objTemp.hasPackageReferences;
                    int num4 = ((flag ? 1 : 0) - (flag2 ? 1 : 0));
                    if (num4 < 0) {
                        return num4;
                    } else if (num4 > 0) {
                        return num4;
                    } else {
                        return string.CompareOrdinal(@this.severity, objTemp.severity);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Orders WorkspaceDiagnosticsSummary values by unresolvedModuleList, packageDiscoveries,
    /// hasTranslationIssues and advisoryList, after first checking the incoming n.
    /// </summary>
    internal static int CompareWorkspaceDiagnosticsSummaries(global::Vallavan.Services.WorkspaceQuery.WorkspaceDiagnosticsSummary @this, global::Vallavan.Services.WorkspaceQuery.WorkspaceDiagnosticsSummary obj, int n, global::Microsoft.FSharp.Core.Unit unitVar)
    {
        // A positive n is returned as is. Zero or a negative n falls through to the field
        // comparisons, so a negative n is discarded and the result is recomputed from these
        // fields.
        if (n > 0) {
            return n;
        } else {
            global::System.Collections.IComparer genericComparer = global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
            global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Services.WorkspaceQuery.UnresolvedModuleInfo> list = @this.unresolvedModuleList;
            global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Services.WorkspaceQuery.UnresolvedModuleInfo> obj2 = obj.unresolvedModuleList;
            // Each element pair is compared through GenericComparer, and a shorter list that
            // matches the start of the longer one sorts first.
            int num = list.CompareTo(obj2, genericComparer);
            if (num < 0) {
                return num;
            } else if (num > 0) {
                return num;
            } else {
                int left = @this.packageDiscoveries;
                int right = obj.packageDiscoveries;
                // Subtracting the two counts could overflow for far-apart values, so each
                // direction is tested instead. For example, 3 vs 7 gives 0 - 1 = -1 and 7 vs 3
                // gives 1 - 0 = 1.
                int num2 = (left > right ? 1 : 0) - (left < right ? 1 : 0);
                if (num2 < 0) {
                    return num2;
                } else if (num2 > 0) {
                    return num2;
                } else {
                    // false sorts before true, so a summary without translation issues orders
                    // ahead of one with them when the earlier fields tie.
                    bool flag = @this.hasTranslationIssues;
                    bool flag2 = obj.hasTranslationIssues;
                    int num3 = ((flag ? 1 : 0) - (flag2 ? 1 : 0));
                    if (num3 < 0) {
                        return num3;
                    } else if (num3 > 0) {
                        return num3;
                    } else {
                        // The advisory list is the final tie-breaker, and its result is returned
                        // whatever its sign.
                        global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Services.WorkspaceQuery.NestedProjectAdvisoryInfo> list2 = @this.advisoryList;
                        global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Services.WorkspaceQuery.NestedProjectAdvisoryInfo> obj3 = obj.advisoryList;
                        return list2.CompareTo(obj3, genericComparer);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Same checks as CompareWorkspaceDiagnosticsSummaries, but both list comparisons use the
    /// caller's comparer.
    /// </summary>
    internal static int CompareWorkspaceDiagnosticsSummariesWithComparer(global::System.Collections.IComparer comp, global::Vallavan.Services.WorkspaceQuery.WorkspaceDiagnosticsSummary @this, global::Vallavan.Services.WorkspaceQuery.WorkspaceDiagnosticsSummary objTemp, int n, global::Microsoft.FSharp.Core.Unit unitVar)
    {
        // As in the other overload, only a positive n short-circuits.
        if (n > 0) {
            return n;
        } else {
            global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Services.WorkspaceQuery.UnresolvedModuleInfo> list = @this.unresolvedModuleList;
            global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Services.WorkspaceQuery.UnresolvedModuleInfo> obj = objTemp.unresolvedModuleList;
            // comp is handed to the per-element comparisons of the unresolved-module records.
            int num = list.CompareTo(obj, comp);
            if (num < 0) {
                return num;
            } else if (num > 0) {
                return num;
            } else {
                int left = @this.packageDiscoveries;
                int right = objTemp.packageDiscoveries;
                int num2 = (left > right ? 1 : 0) - (left < right ? 1 : 0);
                if (num2 < 0) {
                    return num2;
                } else if (num2 > 0) {
                    return num2;
                } else {
                    bool flag = @this.hasTranslationIssues;
                    bool flag2 = objTemp.hasTranslationIssues;
                    int num3 = ((flag ? 1 : 0) - (flag2 ? 1 : 0));
                    if (num3 < 0) {
                        return num3;
                    } else if (num3 > 0) {
                        return num3;
                    } else {
                        global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Services.WorkspaceQuery.NestedProjectAdvisoryInfo> list2 = @this.advisoryList;
                        global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Services.WorkspaceQuery.NestedProjectAdvisoryInfo> obj2 = objTemp.advisoryList;
                        return list2.CompareTo(obj2, comp);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns true as soon as any advisory in the list has severity exactly "Error" or "Warning".
    /// It returns false for an empty list or when no advisory matches.
    /// </summary>
    internal static bool ContainsErrorOrWarningAdvisory(global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Services.WorkspaceQuery.NestedProjectAdvisoryInfo> list)
    {
        // Walks the list iteratively by moving to the tail, so a long list is scanned without a
        // nested call per element.
        while (true) {
            // An F# list node with a null tail is the empty list, which ends the scan.
            bool flag = list.TailOrNull == null;
            if (!flag) {
                global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Services.WorkspaceQuery.NestedProjectAdvisoryInfo> tailOrNull = list;
                global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Services.WorkspaceQuery.NestedProjectAdvisoryInfo> value = tailOrNull.TailOrNull;
                global::Vallavan.Services.WorkspaceQuery.NestedProjectAdvisoryInfo headOrDefault = tailOrNull.HeadOrDefault;
                // Equality is ordinal and case-sensitive, so "error" or "WARNING" do not match. A
                // null severity also does not match because static string.Equals returns false
                // against a non-null string.
                if (string.Equals(headOrDefault.severity, "Error") || string.Equals(headOrDefault.severity, "Warning")) {
                    return true;
                }

                // Moving to the tail drops the head that was just checked.
                list = value;
                continue;
            }

            // Reached only after every node has been checked without a match.
            return false;
        }
    }
}
