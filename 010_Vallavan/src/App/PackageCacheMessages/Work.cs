/*
 * Supplies structural equality, hashing and ordering for two union-shaped types,
 * ChangeModuleStatus and LoadStage, and a reusable F# function object that tests whether a
 * PackageExtraction's progress index has completed. Each method switches on a value's Tag, casts
 * it to the matching case class, and then compares or mixes that case's fields. The
 * comparer-taking variants pass the supplied IEqualityComparer or IComparer down to the fields.
 * The plain variants use the fields' own Equals or the F# GenericComparer instead. In every case,
 * each field that equality reads is also mixed into that case's hash. The two-argument methods
 * other than ModuleStatusEquals read only the first argument's Tag and cast the second argument to
 * the same case, so callers must already know both tags match.
 */
using Vallavan.Basis;
using Vallavan.Workspace;

namespace App.PackageCacheMessages
{
    /// <summary>
    /// Equality and hashing helpers for ChangeModuleStatus. Tag 0 is AddVersionConstraint, 1 is
    /// AddApplicationMagicVersionContraint, 2 is AddApplicationMagicVersionContraint2, and any
    /// other tag is handled as AddResolution.
    /// </summary>
    internal static class ChangeModuleStatusComparers
    {
        /// <summary>
        /// Computes a hash by seeding a running value with the case's tag number and then folding
        /// in each field's GetHashCode(comp). The supplied comparer therefore decides how nested
        /// values hash. Cases 0 and 1 hold the same two fields, but their hashes still differ
        /// through the seeds 0 and 1.
        /// </summary>
        internal static int GetModuleStatusHash(System.Collections.IEqualityComparer comp, ChangeModuleStatus status, Microsoft.FSharp.Core.Unit unitVar)
        {
            // Starting value only; every branch below overwrites it with its own seed before
            // mixing.
            int num = 0;
            switch (status.Tag)
            {
                case 0:
                    {
                        ChangeModuleStatus.AddVersionConstraint addVersionConstraint3 = (ChangeModuleStatus.AddVersionConstraint)status;
                        // Seeding with the tag makes equal fields in different cases tend to give
                        // different hashes.
                        num = 0;
                        // Each mixing step adds four terms: the constant, the field hash, the
                        // running value shifted left by 6, and the running value arithmetically
                        // shifted right by 2. With a seed of 0, the shifts add nothing on this
                        // first step. The int arithmetic wraps on overflow instead of throwing, in
                        // the default unchecked context.
                        num = -1640531527 + addVersionConstraint3._versionConstraint.GetHashCode(comp) + (num << 6) + (num >> 2);
                        // The shifts make mixing order-sensitive. Folding _targetModuleRef in
                        // before _versionConstraint would give a different hash for the same
                        // value.
                        num = -1640531527 + addVersionConstraint3._targetModuleRef.GetHashCode(comp) + (num << 6) + (num >> 2);
                        return num;
                    }
                case 1:
                    {
                        ChangeModuleStatus.AddApplicationMagicVersionContraint addApplicationMagicVersionContraint3 = (ChangeModuleStatus.AddApplicationMagicVersionContraint)status;
                        num = 1;
                        // Mixes the same two fields in the same order as case 0; only the seed of
                        // 1 keeps the two cases apart.
                        num = -1640531527 + addApplicationMagicVersionContraint3._versionConstraint.GetHashCode(comp) + (num << 6) + (num >> 2);
                        num = -1640531527 + addApplicationMagicVersionContraint3._targetModuleRef.GetHashCode(comp) + (num << 6) + (num >> 2);
                        return num;
                    }
                case 2:
                    {
                        ChangeModuleStatus.AddApplicationMagicVersionContraint2 addApplicationMagicVersionContraint4 = (ChangeModuleStatus.AddApplicationMagicVersionContraint2)status;
                        num = 2;
                        num = -1640531527 + addApplicationMagicVersionContraint4._versionConstraint.GetHashCode(comp) + (num << 6) + (num >> 2);
                        // The _application field is mixed between the other two; equality for this
                        // case also reads it, so it must stay in the hash.
                        num = -1640531527 + addApplicationMagicVersionContraint4._application.GetHashCode(comp) + (num << 6) + (num >> 2);
                        num = -1640531527 + addApplicationMagicVersionContraint4._targetModuleRef.GetHashCode(comp) + (num << 6) + (num >> 2);
                        return num;
                    }
                // Tag 3 and any tag other than 0, 1 or 2 arrive here and are cast to
                // AddResolution, whose single field is hashed.
                default:
                    {
                        ChangeModuleStatus.AddResolution obj = (ChangeModuleStatus.AddResolution)status;
                        // Seed 3, then one mixing step. For example, if item hashed to 10, num
                        // becomes -1640531527 + 10 + (3 << 6 = 192) + (3 >> 2 = 0) = -1640531325.
                        num = 3;
                        num = -1640531527 + obj.item.GetHashCode(comp) + (num << 6) + (num >> 2);
                        return num;
                    }
            }
        }

        /// <summary>
        /// Structural equality through a supplied comparer. Only status's Tag is switched on and
        /// obj is cast to the same case, so a caller must confirm the tags match first; otherwise
        /// the cast throws InvalidCastException. Within a case, fields are compared with
        /// Equals(other, comp), and the first mismatch returns false.
        /// </summary>
        internal static bool ModuleStatusEqualsWithComparer(ChangeModuleStatus status, ChangeModuleStatus obj, System.Collections.IEqualityComparer comp, Microsoft.FSharp.Core.Unit unitVar)
        {
            switch (status.Tag)
            {
                case 0:
                    {
                        ChangeModuleStatus.AddVersionConstraint addVersionConstraint = (ChangeModuleStatus.AddVersionConstraint)status;
                        ChangeModuleStatus.AddVersionConstraint addVersionConstraint2 = (ChangeModuleStatus.AddVersionConstraint)obj;
                        // Checks _targetModuleRef before _versionConstraint, the reverse of the
                        // hashing order. The order only decides which comparison runs first, not
                        // the result.
                        if (!addVersionConstraint._targetModuleRef.Equals(addVersionConstraint2._targetModuleRef, comp))
                        {
                            return false;
                        }

                        return addVersionConstraint._versionConstraint.Equals(addVersionConstraint2._versionConstraint, comp);
                    }
                case 1:
                    {
                        ChangeModuleStatus.AddApplicationMagicVersionContraint addApplicationMagicVersionContraint = (ChangeModuleStatus.AddApplicationMagicVersionContraint)status;
                        ChangeModuleStatus.AddApplicationMagicVersionContraint addApplicationMagicVersionContraint2 = (ChangeModuleStatus.AddApplicationMagicVersionContraint)obj;
                        if (!addApplicationMagicVersionContraint._targetModuleRef.Equals(addApplicationMagicVersionContraint2._targetModuleRef, comp))
                        {
                            return false;
                        }

                        return addApplicationMagicVersionContraint._versionConstraint.Equals(addApplicationMagicVersionContraint2._versionConstraint, comp);
                    }
                case 2:
                    {
                        ChangeModuleStatus.AddApplicationMagicVersionContraint2 addApplicationMagicVersionContraint3 = (ChangeModuleStatus.AddApplicationMagicVersionContraint2)status;
                        ChangeModuleStatus.AddApplicationMagicVersionContraint2 addApplicationMagicVersionContraint4 = (ChangeModuleStatus.AddApplicationMagicVersionContraint2)obj;
                        if (!addApplicationMagicVersionContraint3._targetModuleRef.Equals(addApplicationMagicVersionContraint4._targetModuleRef, comp))
                        {
                            return false;
                        }

                        // For case 2 all three fields must match: the target, then _application,
                        // then the version constraint.
                        if (!addApplicationMagicVersionContraint3._application.Equals(addApplicationMagicVersionContraint4._application, comp))
                        {
                            return false;
                        }

                        return addApplicationMagicVersionContraint3._versionConstraint.Equals(addApplicationMagicVersionContraint4._versionConstraint, comp);
                    }
                default:
                    {
                        ChangeModuleStatus.AddResolution addResolution = (ChangeModuleStatus.AddResolution)status;
                        ChangeModuleStatus.AddResolution addResolution2 = (ChangeModuleStatus.AddResolution)obj;
                        // Two AddResolution values are equal exactly when their ResolvedModule
                        // items are equal under comp.
                        ResolvedModule res = addResolution.item;
                        ResolvedModule item = addResolution2.item;
                        return res.Equals(item, comp);
                    }
            }
        }

        /// <summary>
        /// Equality without a comparer. Unlike ModuleStatusEqualsWithComparer, it first checks that
        /// both _tag values match and returns false otherwise. It can therefore take values of
        /// different cases without a failing cast. Fields are compared with their own Equals
        /// overloads that take no comparer.
        /// </summary>
        internal static bool ModuleStatusEquals(ChangeModuleStatus status, ChangeModuleStatus obj, Microsoft.FSharp.Core.Unit unitVar)
        {
            // Reads the raw _tag fields so the case check happens before any cast.
            int num = status._tag;
            int num2 = obj._tag;
            // Different tags mean different cases, which are never equal. Skipping to the final
            // return false avoids casting obj to the wrong case.
            if (num == num2)
            {
                switch (status.Tag)
                {
                    case 0:
                        {
                            ChangeModuleStatus.AddVersionConstraint addVersionConstraint = (ChangeModuleStatus.AddVersionConstraint)status;
                            ChangeModuleStatus.AddVersionConstraint addVersionConstraint2 = (ChangeModuleStatus.AddVersionConstraint)obj;
                            if (addVersionConstraint._targetModuleRef.Equals(addVersionConstraint2._targetModuleRef))
                            {
                                return addVersionConstraint._versionConstraint.Equals(addVersionConstraint2._versionConstraint);
                            }

                            // A target mismatch breaks out of the switch and reaches the shared
                            // return false at the end.
                            break;
                        }
                    case 1:
                        {
                            ChangeModuleStatus.AddApplicationMagicVersionContraint addApplicationMagicVersionContraint = (ChangeModuleStatus.AddApplicationMagicVersionContraint)status;
                            ChangeModuleStatus.AddApplicationMagicVersionContraint addApplicationMagicVersionContraint2 = (ChangeModuleStatus.AddApplicationMagicVersionContraint)obj;
                            if (addApplicationMagicVersionContraint._targetModuleRef.Equals(addApplicationMagicVersionContraint2._targetModuleRef))
                            {
                                return addApplicationMagicVersionContraint._versionConstraint.Equals(addApplicationMagicVersionContraint2._versionConstraint);
                            }

                            break;
                        }
                    case 2:
                        {
                            ChangeModuleStatus.AddApplicationMagicVersionContraint2 addApplicationMagicVersionContraint3 = (ChangeModuleStatus.AddApplicationMagicVersionContraint2)status;
                            ChangeModuleStatus.AddApplicationMagicVersionContraint2 addApplicationMagicVersionContraint4 = (ChangeModuleStatus.AddApplicationMagicVersionContraint2)obj;
                            // Both _targetModuleRef and _application must match before the version
                            // constraint decides the result; && stops at the first mismatch.
                            if (addApplicationMagicVersionContraint3._targetModuleRef.Equals(addApplicationMagicVersionContraint4._targetModuleRef) && addApplicationMagicVersionContraint3._application.Equals(addApplicationMagicVersionContraint4._application))
                            {
                                return addApplicationMagicVersionContraint3._versionConstraint.Equals(addApplicationMagicVersionContraint4._versionConstraint);
                            }

                            break;
                        }
                    default:
                        {
                            ChangeModuleStatus.AddResolution addResolution = (ChangeModuleStatus.AddResolution)status;
                            ChangeModuleStatus.AddResolution addResolution2 = (ChangeModuleStatus.AddResolution)obj;
                            ResolvedModule item = addResolution.item;
                            ResolvedModule item2 = addResolution2.item;
                            return item.Equals(item2);
                        }
                }
            }

            // Reached both when the tags differ and when a case's leading field comparison fails.
            return false;
        }
    }

    /// <summary>
    /// Ordering, hashing and equality for LoadStage, switched on Tag. Tags 1, 2, 4, 5, 6 and 7
    /// carry fields that are compared. Tag 0, tag 3 and any other tag go to a default branch that
    /// reads no fields.
    /// </summary>
    internal static class LoadStageComparers
    {
        /// <summary>
        /// Orders two stages of the same case field by field, and the first field that differs
        /// decides the result. Non-int fields use the F# GenericComparer. Only stage's Tag is read
        /// and obj is cast to that case, so callers must compare tags beforehand. Stages that reach
        /// the default branch compare as equal.
        /// </summary>
        internal static int CompareLoadStages(LoadStage stage, LoadStage obj, Microsoft.FSharp.Core.Unit unitVar)
        {
            switch (stage.Tag)
            {
                case 1:
                    {
                        LoadStage.DiscoveringModules discoveringModules = (LoadStage.DiscoveringModules)stage;
                        LoadStage.DiscoveringModules discoveringModules2 = (LoadStage.DiscoveringModules)obj;
                        int discoveredCount = discoveringModules._discoveredCount;
                        int discoveredCount2 = discoveringModules2._discoveredCount;
                        // Sign comparison that yields 1, 0 or -1 without subtracting, so large
                        // counts cannot overflow. For example, 2 against 7 gives 0 - 1 = -1.
                        // int.MinValue against 1 also gives -1, where a subtraction would wrap to
                        // a positive number.
                        int num = ((discoveredCount > discoveredCount2) ? 1 : 0) - ((discoveredCount < discoveredCount2) ? 1 : 0);
                        // A nonzero result on _discoveredCount settles the order; only a tie falls
                        // through to _totalModules.
                        if (num < 0)
                        {
                            return num;
                        }

                        if (num > 0)
                        {
                            return num;
                        }

                        // Tie-break on _totalModules, reusing the two locals; for example, 3 of 10
                        // against 3 of 12 gives -1.
                        discoveredCount = discoveringModules._totalModules;
                        discoveredCount2 = discoveringModules2._totalModules;
                        return ((discoveredCount > discoveredCount2) ? 1 : 0) - ((discoveredCount < discoveredCount2) ? 1 : 0);
                    }
                case 2:
                    {
                        LoadStage.ExtractingPackages extractingPackages = (LoadStage.ExtractingPackages)stage;
                        LoadStage.ExtractingPackages extractingPackages2 = (LoadStage.ExtractingPackages)obj;
                        // ProgressIndex values are ordered by the F# generic comparer here; the
                        // comparer-taking variant below uses its comp argument instead.
                        System.Collections.IComparer comp = Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
                        ProgressIndex packages = extractingPackages._packages;
                        ProgressIndex packages2 = extractingPackages2._packages;
                        // A negative or positive comparer result is passed through unchanged.
                        // Callers should therefore test the sign rather than expect exactly -1 or
                        // 1.
                        int num2 = comp.Compare(packages, packages2);
                        if (num2 < 0)
                        {
                            return num2;
                        }

                        if (num2 > 0)
                        {
                            return num2;
                        }

                        // The GenericComparer is fetched again for the _work tie-break, which is
                        // reached only when the _packages values tie.
                        comp = Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
                        packages = extractingPackages._work;
                        packages2 = extractingPackages2._work;
                        return comp.Compare(packages, packages2);
                    }
                // ResolvingModules, Scanning and Indexing follow the DiscoveringModules pattern:
                // the progress count first, then the total as tie-break.
                case 4:
                    {
                        LoadStage.ResolvingModules resolvingModules = (LoadStage.ResolvingModules)stage;
                        LoadStage.ResolvingModules resolvingModules2 = (LoadStage.ResolvingModules)obj;
                        int resolvedCount = resolvingModules._resolvedCount;
                        int resolvedCount2 = resolvingModules2._resolvedCount;
                        int num3 = ((resolvedCount > resolvedCount2) ? 1 : 0) - ((resolvedCount < resolvedCount2) ? 1 : 0);
                        if (num3 < 0)
                        {
                            return num3;
                        }

                        if (num3 > 0)
                        {
                            return num3;
                        }

                        // Only a tie on _resolvedCount reaches this comparison of _totalRequired.
                        resolvedCount = resolvingModules._totalRequired;
                        resolvedCount2 = resolvingModules2._totalRequired;
                        return ((resolvedCount > resolvedCount2) ? 1 : 0) - ((resolvedCount < resolvedCount2) ? 1 : 0);
                    }
                case 5:
                    {
                        LoadStage.Scanning scanning = (LoadStage.Scanning)stage;
                        LoadStage.Scanning scanning2 = (LoadStage.Scanning)obj;
                        int moduleIndex = scanning._moduleIndex;
                        int moduleIndex2 = scanning2._moduleIndex;
                        int num4 = ((moduleIndex > moduleIndex2) ? 1 : 0) - ((moduleIndex < moduleIndex2) ? 1 : 0);
                        if (num4 < 0)
                        {
                            return num4;
                        }

                        if (num4 > 0)
                        {
                            return num4;
                        }

                        moduleIndex = scanning._moduleTotal;
                        moduleIndex2 = scanning2._moduleTotal;
                        return ((moduleIndex > moduleIndex2) ? 1 : 0) - ((moduleIndex < moduleIndex2) ? 1 : 0);
                    }
                case 6:
                    {
                        LoadStage.Indexing indexing = (LoadStage.Indexing)stage;
                        LoadStage.Indexing indexing2 = (LoadStage.Indexing)obj;
                        int fileIndex = indexing._fileIndex;
                        int fileIndex2 = indexing2._fileIndex;
                        int num5 = ((fileIndex > fileIndex2) ? 1 : 0) - ((fileIndex < fileIndex2) ? 1 : 0);
                        if (num5 < 0)
                        {
                            return num5;
                        }

                        if (num5 > 0)
                        {
                            return num5;
                        }

                        fileIndex = indexing._fileTotal;
                        fileIndex2 = indexing2._fileTotal;
                        return ((fileIndex > fileIndex2) ? 1 : 0) - ((fileIndex < fileIndex2) ? 1 : 0);
                    }
                case 7:
                    {
                        LoadStage.BuildingIndex buildingIndex = (LoadStage.BuildingIndex)stage;
                        LoadStage.BuildingIndex buildingIndex2 = (LoadStage.BuildingIndex)obj;
                        // BuildingIndex has one field, _phase, ordered by F# generic comparison
                        // with the default GenericComparer.
                        return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, buildingIndex._phase, buildingIndex2._phase);
                    }
                // Tag 0, tag 3 and any unlisted tag compare as equal without a cast. This agrees
                // with LoadStageEquals, which returns true for the same tags.
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Same ordering as CompareLoadStages, except that the ProgressIndex fields and _phase are
        /// compared with the supplied comp. The int fields still use the sign comparison, so comp
        /// has no effect on cases 1, 4, 5 and 6. The second argument is cast to stage's case
        /// without a tag check.
        /// </summary>
        internal static int CompareLoadStagesWithComparer(System.Collections.IComparer comp, LoadStage stage, LoadStage objTemp, Microsoft.FSharp.Core.Unit unitVar)
        {
            switch (stage.Tag)
            {
                case 1:
                    {
                        LoadStage.DiscoveringModules discoveringModules = (LoadStage.DiscoveringModules)stage;
                        LoadStage.DiscoveringModules discoveringModules2 = (LoadStage.DiscoveringModules)objTemp;
                        int discoveredCount = discoveringModules._discoveredCount;
                        int discoveredCount2 = discoveringModules2._discoveredCount;
                        int num = ((discoveredCount > discoveredCount2) ? 1 : 0) - ((discoveredCount < discoveredCount2) ? 1 : 0);
                        if (num < 0)
                        {
                            return num;
                        }

                        if (num > 0)
                        {
                            return num;
                        }

                        discoveredCount = discoveringModules._totalModules;
                        discoveredCount2 = discoveringModules2._totalModules;
                        return ((discoveredCount > discoveredCount2) ? 1 : 0) - ((discoveredCount < discoveredCount2) ? 1 : 0);
                    }
                case 2:
                    {
                        LoadStage.ExtractingPackages extractingPackages = (LoadStage.ExtractingPackages)stage;
                        LoadStage.ExtractingPackages extractingPackages2 = (LoadStage.ExtractingPackages)objTemp;
                        ProgressIndex packages = extractingPackages._packages;
                        ProgressIndex packages2 = extractingPackages2._packages;
                        // Here comp decides how ProgressIndex values order, so a custom IComparer
                        // changes only the ExtractingPackages and BuildingIndex results.
                        int num2 = comp.Compare(packages, packages2);
                        if (num2 < 0)
                        {
                            return num2;
                        }

                        if (num2 > 0)
                        {
                            return num2;
                        }

                        packages = extractingPackages._work;
                        packages2 = extractingPackages2._work;
                        return comp.Compare(packages, packages2);
                    }
                case 4:
                    {
                        LoadStage.ResolvingModules resolvingModules = (LoadStage.ResolvingModules)stage;
                        LoadStage.ResolvingModules resolvingModules2 = (LoadStage.ResolvingModules)objTemp;
                        int resolvedCount = resolvingModules._resolvedCount;
                        int resolvedCount2 = resolvingModules2._resolvedCount;
                        int num3 = ((resolvedCount > resolvedCount2) ? 1 : 0) - ((resolvedCount < resolvedCount2) ? 1 : 0);
                        if (num3 < 0)
                        {
                            return num3;
                        }

                        if (num3 > 0)
                        {
                            return num3;
                        }

                        resolvedCount = resolvingModules._totalRequired;
                        resolvedCount2 = resolvingModules2._totalRequired;
                        return ((resolvedCount > resolvedCount2) ? 1 : 0) - ((resolvedCount < resolvedCount2) ? 1 : 0);
                    }
                case 5:
                    {
                        LoadStage.Scanning scanning = (LoadStage.Scanning)stage;
                        LoadStage.Scanning scanning2 = (LoadStage.Scanning)objTemp;
                        int moduleIndex = scanning._moduleIndex;
                        int moduleIndex2 = scanning2._moduleIndex;
                        int num4 = ((moduleIndex > moduleIndex2) ? 1 : 0) - ((moduleIndex < moduleIndex2) ? 1 : 0);
                        if (num4 < 0)
                        {
                            return num4;
                        }

                        if (num4 > 0)
                        {
                            return num4;
                        }

                        moduleIndex = scanning._moduleTotal;
                        moduleIndex2 = scanning2._moduleTotal;
                        return ((moduleIndex > moduleIndex2) ? 1 : 0) - ((moduleIndex < moduleIndex2) ? 1 : 0);
                    }
                case 6:
                    {
                        LoadStage.Indexing indexing = (LoadStage.Indexing)stage;
                        LoadStage.Indexing indexing2 = (LoadStage.Indexing)objTemp;
                        int fileIndex = indexing._fileIndex;
                        int fileIndex2 = indexing2._fileIndex;
                        int num5 = ((fileIndex > fileIndex2) ? 1 : 0) - ((fileIndex < fileIndex2) ? 1 : 0);
                        if (num5 < 0)
                        {
                            return num5;
                        }

                        if (num5 > 0)
                        {
                            return num5;
                        }

                        fileIndex = indexing._fileTotal;
                        fileIndex2 = indexing2._fileTotal;
                        return ((fileIndex > fileIndex2) ? 1 : 0) - ((fileIndex < fileIndex2) ? 1 : 0);
                    }
                case 7:
                    {
                        LoadStage.BuildingIndex buildingIndex = (LoadStage.BuildingIndex)stage;
                        LoadStage.BuildingIndex buildingIndex2 = (LoadStage.BuildingIndex)objTemp;
                        // _phase goes through GenericComparisonWithComparerIntrinsic with comp, so
                        // the comparer also reaches the nested value.
                        return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, buildingIndex._phase, buildingIndex2._phase);
                    }
                // As in CompareLoadStages, field-less and unlisted tags compare as equal.
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Hashes a stage by seeding with its tag and then mixing its fields, with the total before
        /// the progress count in each counted case. Int fields are added directly rather than
        /// hashed. The ProgressIndex fields and _phase are hashed through comp.
        /// </summary>
        internal static int GetLoadStageHash(System.Collections.IEqualityComparer comp, LoadStage stage, Microsoft.FSharp.Core.Unit unitVar)
        {
            int num = 0;
            switch (stage.Tag)
            {
                case 1:
                    {
                        LoadStage.DiscoveringModules discoveringModules = (LoadStage.DiscoveringModules)stage;
                        num = 1;
                        // Worked step for DiscoveringModules with _totalModules 3: -1640531527 + 3
                        // + (1 << 6 = 64) + (1 >> 2 = 0) = -1640531460. That value then seeds the
                        // _discoveredCount step, where the shifts and additions wrap rather than
                        // throw.
                        num = -1640531527 + discoveringModules._totalModules + (num << 6) + (num >> 2);
                        num = -1640531527 + discoveringModules._discoveredCount + (num << 6) + (num >> 2);
                        return num;
                    }
                case 2:
                    {
                        LoadStage.ExtractingPackages extractingPackages = (LoadStage.ExtractingPackages)stage;
                        num = 2;
                        // _work is mixed before _packages, the reverse of the order used by
                        // comparison and equality; only the hash value depends on this order.
                        num = -1640531527 + comp.GetHashCode(extractingPackages._work) + (num << 6) + (num >> 2);
                        num = -1640531527 + comp.GetHashCode(extractingPackages._packages) + (num << 6) + (num >> 2);
                        return num;
                    }
                case 4:
                    {
                        LoadStage.ResolvingModules resolvingModules = (LoadStage.ResolvingModules)stage;
                        num = 4;
                        num = -1640531527 + resolvingModules._totalRequired + (num << 6) + (num >> 2);
                        num = -1640531527 + resolvingModules._resolvedCount + (num << 6) + (num >> 2);
                        return num;
                    }
                case 5:
                    {
                        LoadStage.Scanning scanning = (LoadStage.Scanning)stage;
                        num = 5;
                        num = -1640531527 + scanning._moduleTotal + (num << 6) + (num >> 2);
                        num = -1640531527 + scanning._moduleIndex + (num << 6) + (num >> 2);
                        return num;
                    }
                case 6:
                    {
                        LoadStage.Indexing indexing = (LoadStage.Indexing)stage;
                        num = 6;
                        num = -1640531527 + indexing._fileTotal + (num << 6) + (num >> 2);
                        num = -1640531527 + indexing._fileIndex + (num << 6) + (num >> 2);
                        return num;
                    }
                case 7:
                    {
                        LoadStage.BuildingIndex buildingIndex = (LoadStage.BuildingIndex)stage;
                        num = 7;
                        // _phase is hashed with GenericHashWithComparerIntrinsic, so comp governs
                        // the nested value here as it does in LoadStageEqualsWithComparer.
                        num = -1640531527 + Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, buildingIndex._phase) + (num << 6) + (num >> 2);
                        return num;
                    }
                // Tags without fields hash to the tag number itself, with no mixing; for example,
                // tag 0 hashes to 0 and tag 3 to 3.
                default:
                    return stage._tag;
            }
        }

        /// <summary>
        /// Field-by-field equality for two stages of the same case. Ints are compared with ==,
        /// while the ProgressIndex fields and _phase are compared through comp. obj is cast to
        /// stage's case without checking its tag.
        /// </summary>
        internal static bool LoadStageEqualsWithComparer(LoadStage stage, LoadStage obj, System.Collections.IEqualityComparer comp, Microsoft.FSharp.Core.Unit unitVar)
        {
            switch (stage.Tag)
            {
                case 1:
                    {
                        LoadStage.DiscoveringModules discoveringModules = (LoadStage.DiscoveringModules)stage;
                        LoadStage.DiscoveringModules discoveringModules2 = (LoadStage.DiscoveringModules)obj;
                        // Progress count first, total second; both must match.
                        if (discoveringModules._discoveredCount == discoveringModules2._discoveredCount)
                        {
                            return discoveringModules._totalModules == discoveringModules2._totalModules;
                        }

                        return false;
                    }
                case 2:
                    {
                        LoadStage.ExtractingPackages extractingPackages = (LoadStage.ExtractingPackages)stage;
                        LoadStage.ExtractingPackages extractingPackages2 = (LoadStage.ExtractingPackages)obj;
                        // comp.Equals decides equality of the ProgressIndex fields and must agree
                        // with the comp.GetHashCode used when this case is hashed.
                        if (comp.Equals(extractingPackages._packages, extractingPackages2._packages))
                        {
                            return comp.Equals(extractingPackages._work, extractingPackages2._work);
                        }

                        return false;
                    }
                case 4:
                    {
                        LoadStage.ResolvingModules resolvingModules = (LoadStage.ResolvingModules)stage;
                        LoadStage.ResolvingModules resolvingModules2 = (LoadStage.ResolvingModules)obj;
                        if (resolvingModules._resolvedCount == resolvingModules2._resolvedCount)
                        {
                            return resolvingModules._totalRequired == resolvingModules2._totalRequired;
                        }

                        return false;
                    }
                case 5:
                    {
                        LoadStage.Scanning scanning = (LoadStage.Scanning)stage;
                        LoadStage.Scanning scanning2 = (LoadStage.Scanning)obj;
                        if (scanning._moduleIndex == scanning2._moduleIndex)
                        {
                            return scanning._moduleTotal == scanning2._moduleTotal;
                        }

                        return false;
                    }
                case 6:
                    {
                        LoadStage.Indexing indexing = (LoadStage.Indexing)stage;
                        LoadStage.Indexing indexing2 = (LoadStage.Indexing)obj;
                        if (indexing._fileIndex == indexing2._fileIndex)
                        {
                            return indexing._fileTotal == indexing2._fileTotal;
                        }

                        return false;
                    }
                case 7:
                    {
                        LoadStage.BuildingIndex buildingIndex = (LoadStage.BuildingIndex)stage;
                        LoadStage.BuildingIndex buildingIndex2 = (LoadStage.BuildingIndex)obj;
                        // Compared with GenericEqualityWithComparerIntrinsic so that comp applies
                        // to the nested value, as it does in GetLoadStageHash.
                        return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, buildingIndex._phase, buildingIndex2._phase);
                    }
                // Field-less and unlisted tags are equal without any field reads, matching the 0
                // the comparisons return for the same tags.
                default:
                    return true;
            }
        }

        /// <summary>
        /// Same checks as LoadStageEqualsWithComparer, but with no comparer parameter. The
        /// ProgressIndex fields use their own Equals, and _phase uses F# equivalence-relation
        /// equality.
        /// </summary>
        internal static bool LoadStageEquals(LoadStage stage, LoadStage obj, Microsoft.FSharp.Core.Unit unitVar)
        {
            switch (stage.Tag)
            {
                case 1:
                    {
                        LoadStage.DiscoveringModules discoveringModules = (LoadStage.DiscoveringModules)stage;
                        LoadStage.DiscoveringModules discoveringModules2 = (LoadStage.DiscoveringModules)obj;
                        if (discoveringModules._discoveredCount == discoveringModules2._discoveredCount)
                        {
                            return discoveringModules._totalModules == discoveringModules2._totalModules;
                        }

                        return false;
                    }
                case 2:
                    {
                        LoadStage.ExtractingPackages extractingPackages = (LoadStage.ExtractingPackages)stage;
                        LoadStage.ExtractingPackages extractingPackages2 = (LoadStage.ExtractingPackages)obj;
                        // Uses the ProgressIndex Equals overload without a comparer; _work is
                        // checked only when _packages already matches.
                        if (extractingPackages._packages.Equals(extractingPackages2._packages))
                        {
                            return extractingPackages._work.Equals(extractingPackages2._work);
                        }

                        return false;
                    }
                case 4:
                    {
                        LoadStage.ResolvingModules resolvingModules = (LoadStage.ResolvingModules)stage;
                        LoadStage.ResolvingModules resolvingModules2 = (LoadStage.ResolvingModules)obj;
                        if (resolvingModules._resolvedCount == resolvingModules2._resolvedCount)
                        {
                            return resolvingModules._totalRequired == resolvingModules2._totalRequired;
                        }

                        return false;
                    }
                case 5:
                    {
                        LoadStage.Scanning scanning = (LoadStage.Scanning)stage;
                        LoadStage.Scanning scanning2 = (LoadStage.Scanning)obj;
                        if (scanning._moduleIndex == scanning2._moduleIndex)
                        {
                            return scanning._moduleTotal == scanning2._moduleTotal;
                        }

                        return false;
                    }
                case 6:
                    {
                        LoadStage.Indexing indexing = (LoadStage.Indexing)stage;
                        LoadStage.Indexing indexing2 = (LoadStage.Indexing)obj;
                        if (indexing._fileIndex == indexing2._fileIndex)
                        {
                            return indexing._fileTotal == indexing2._fileTotal;
                        }

                        return false;
                    }
                case 7:
                    {
                        LoadStage.BuildingIndex buildingIndex = (LoadStage.BuildingIndex)stage;
                        LoadStage.BuildingIndex buildingIndex2 = (LoadStage.BuildingIndex)obj;
                        // Under F# equivalence-relation equality, any NaN floating-point value
                        // inside _phase counts as equal to itself.
                        return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(buildingIndex._phase, buildingIndex2._phase);
                    }
                // Tags that reach the default branch are treated as equal.
                default:
                    return true;
            }
        }
    }
}

namespace PackageCacheAsync
{
    /// <summary>
    /// Holds predicates over PackageExtraction values, written as F# function objects.
    /// </summary>
    internal static class PackageExtractionFilters
    {
        /// <summary>
        /// F# function object that returns true for a PackageExtraction whose progressIndex reports
        /// HasCompleted. It derives from FSharpFunc&lt;PackageExtraction, bool&gt;, so it can be
        /// passed wherever an F# function of that type is expected.
        /// </summary>
        [System.Serializable]
        internal sealed class CompletedExtractionPredicate : Microsoft.FSharp.Core.FSharpFunc<PackageExtraction, bool>
        {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal CompletedExtractionPredicate()
            {
            }

            /// <summary>
            /// Reads only package.progressIndex.HasCompleted; no other part of the extraction
            /// affects the result.
            /// </summary>
            public override bool Invoke(PackageExtraction package)
            {
                return package.progressIndex.HasCompleted;
            }

            /// <summary>
            /// Single shared instance. The class holds no per-instance state, so one object can
            /// serve every caller instead of allocating a new predicate for each use.
            /// </summary>
            internal static readonly CompletedExtractionPredicate Instance = new CompletedExtractionPredicate();
        }
    }
}
