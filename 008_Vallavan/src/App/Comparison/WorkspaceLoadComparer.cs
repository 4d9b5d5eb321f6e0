/*
 * Orders, tests equality of and hashes WorkspaceLoadPresentation values field by field. The
 * presentation comparison ranks startup stage, discovery phase, indexing stage and progress first.
 * On a tie it hands off to the progress comparison for packages, extraction flag, deferred
 * indexing and fraction, so both orderings share that tail. The two equality methods check the
 * same eight fields and differ in how they treat NaN in fractionComplete. The hash mixes those
 * same fields through CombineHash, so values that are equal under a comparer also hash alike.
 */
using Microsoft.FSharp.Core;
using Vallavan.Basis;
using Vallavan.Index;
using System.Collections;

namespace App.Comparison {

  internal static class WorkspaceLoadComparer {
    /// <summary>
    /// Fixed constant added on every mixing step; changing it changes every hash this class
    /// produces.
    /// </summary>
    private const int HashSeed = -1640531527;

    /// <summary>
    /// Adds the field value and the seed to the running hash shifted left by 6 plus the running
    /// hash shifted right by 2, with the right shift keeping the sign. For example, CombineHash(0,
    /// 5) gives HashSeed + 5 = -1640531522, and swapping the order of two fields changes the
    /// result.
    /// </summary>
    private static int CombineHash(int hash, int value) {
      return HashSeed + (value + ((hash << 6) + (hash >> 2)));
    }

    /// <summary>
    /// Entry point that supplies LanguagePrimitives.GenericComparer for the nested fields, so they
    /// compare with F# structural semantics.
    /// </summary>
    internal static int CompareLoadProgress(WorkspaceLoadPresentation @this, WorkspaceLoadPresentation obj, Unit unitVar) {
      return CompareLoadProgressWithComparer(LanguagePrimitives.GenericComparer, @this, obj, unitVar);
    }

    /// <summary>
    /// Same as the progress entry point, but it ranks by the stage fields first.
    /// </summary>
    internal static int CompareLoadPresentation(WorkspaceLoadPresentation @this, WorkspaceLoadPresentation obj, Unit unitVar) {
      return CompareLoadPresentationWithComparer(LanguagePrimitives.GenericComparer, @this, obj, unitVar);
    }

    /// <summary>
    /// Compares only the tail fields, in the order packages, extraction flag, deferred index and
    /// fraction; the first nonzero result decides.
    /// </summary>
    internal static int CompareLoadProgressWithComparer(IComparer comp, WorkspaceLoadPresentation @this, WorkspaceLoadPresentation objTemp, Unit unitVar) {
      ProgressIndex packages = @this.packagesValue;
      int result = packages.CompareTo((object)objTemp.packagesValue, comp);
      if (result != 0)
        return result;

      // A set flag sorts after a clear one: true against false gives 1 - 0 = 1.
      result = (@this.extractionPendingFlag ? 1 : 0) - (objTemp.extractionPendingFlag ? 1 : 0);
      if (result != 0)
        return result;

      FSharpValueOption<ProgressIndex> deferredIndexing = @this.deferredIndexingValue;
      result = deferredIndexing.CompareTo((object)objTemp.deferredIndexingValue, comp);
      if (result != 0)
        return result;

      double left = @this.fractionComplete;
      double right = objTemp.fractionComplete;
      if (left < right)
        return -1;
      if (left > right)
        return 1;
      if (left == right)
        return 0;
      // Reached only when at least one fraction is NaN, since every relational test above is then
      // false; the comparer decides where NaN ranks.
      return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<double>(comp, left, right);
    }

    /// <summary>
    /// Ranks by the three stage fields and progress, and falls through to the progress comparison
    /// only when all four tie.
    /// </summary>
    internal static int CompareLoadPresentationWithComparer(IComparer comp, WorkspaceLoadPresentation @this, WorkspaceLoadPresentation objTemp, Unit unitVar) {
      WorkspaceStartupStage startupStage = @this.startupStageValue;
      int result = startupStage.CompareTo((object)objTemp.startupStageValue, comp);
      if (result != 0)
        return result;

      WorkspaceDiscoveryPhase discoveryPhase = @this.discoveryPhaseValue;
      result = discoveryPhase.CompareTo((object)objTemp.discoveryPhaseValue, comp);
      if (result != 0)
        return result;

      WorkspaceIndexingStage indexingStage = @this.indexingStageValue;
      result = indexingStage.CompareTo((object)objTemp.indexingStageValue, comp);
      if (result != 0)
        return result;

      ProgressIndex progress = @this.progressValue;
      result = progress.CompareTo((object)objTemp.progressValue, comp);
      if (result != 0)
        return result;

      // Passes null for the unit argument, which the callee never reads.
      return CompareLoadProgressWithComparer(comp, @this, objTemp, null);
    }

    /// <summary>
    /// Starts from 0 and mixes fields in the reverse of the equality order, so startupStageValue
    /// goes in last; every field the equality methods check contributes.
    /// </summary>
    internal static int GetLoadPresentationHash(IEqualityComparer comp, WorkspaceLoadPresentation @this, Unit unitVar) {
      int hash = 0;
      // The fraction is hashed through the supplied comparer rather than by double's own
      // GetHashCode.
      hash = CombineHash(hash, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<double>(comp, @this.fractionComplete));
      FSharpValueOption<ProgressIndex> deferredIndexing = @this.deferredIndexingValue;
      hash = CombineHash(hash, deferredIndexing.GetHashCode(comp));
      hash = CombineHash(hash, @this.extractionPendingFlag ? 1 : 0);
      ProgressIndex progress = @this.packagesValue;
      hash = CombineHash(hash, progress.GetHashCode(comp));
      progress = @this.progressValue;
      hash = CombineHash(hash, progress.GetHashCode(comp));
      hash = CombineHash(hash, @this.indexingStageValue.GetHashCode(comp));
      hash = CombineHash(hash, @this.discoveryPhaseValue.GetHashCode(comp));
      hash = CombineHash(hash, @this.startupStageValue.GetHashCode(comp));
      return hash;
    }

    /// <summary>
    /// Checks startupStageValue first, as LoadPresentationEquals does.
    /// </summary>
    internal static bool LoadPresentationEqualsWithComparer(WorkspaceLoadPresentation @this, WorkspaceLoadPresentation obj, IEqualityComparer comp, Unit unitVar) {
      WorkspaceStartupStage startupStage = @this.startupStageValue;
      if (!startupStage.Equals((object)obj.startupStageValue, comp))
        return false;

      WorkspaceDiscoveryPhase discoveryPhase = @this.discoveryPhaseValue;
      if (!discoveryPhase.Equals(obj.discoveryPhaseValue, comp))
        return false;

      WorkspaceIndexingStage indexingStage = @this.indexingStageValue;
      if (!indexingStage.Equals(obj.indexingStageValue, comp))
        return false;

      ProgressIndex progress = @this.progressValue;
      if (!progress.Equals((object)obj.progressValue, comp))
        return false;

      progress = @this.packagesValue;
      if (!progress.Equals((object)obj.packagesValue, comp))
        return false;

      if (@this.extractionPendingFlag != obj.extractionPendingFlag)
        return false;

      FSharpValueOption<ProgressIndex> deferredIndexing = @this.deferredIndexingValue;
      if (!deferredIndexing.Equals((object)obj.deferredIndexingValue, comp))
        return false;

      // Plain == here, so two NaN fractions count as unequal, unlike in LoadPresentationEquals.
      return @this.fractionComplete == obj.fractionComplete;
    }

    /// <summary>
    /// Uses each field's default equality instead of a supplied comparer.
    /// </summary>
    internal static bool LoadPresentationEquals(WorkspaceLoadPresentation @this, WorkspaceLoadPresentation obj, Unit unitVar) {
      if (!@this.startupStageValue.Equals(obj.startupStageValue))
        return false;
      if (!@this.discoveryPhaseValue.Equals(obj.discoveryPhaseValue))
        return false;
      if (!@this.indexingStageValue.Equals(obj.indexingStageValue))
        return false;

      ProgressIndex progress = @this.progressValue;
      if (!progress.Equals(obj.progressValue))
        return false;

      progress = @this.packagesValue;
      if (!progress.Equals(obj.packagesValue))
        return false;

      if (@this.extractionPendingFlag != obj.extractionPendingFlag)
        return false;

      // The optional deferred index goes through F#'s ER equality intrinsic, which treats NaN as
      // equal to itself inside nested values.
      if (!LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpValueOption<ProgressIndex>>(@this.deferredIndexingValue, obj.deferredIndexingValue))
        return false;

      double left = @this.fractionComplete;
      double right = obj.fractionComplete;
      // NaN is accepted as equal to NaN so this method stays reflexive; any other pair of
      // fractions must match exactly.
      return left == right || (double.IsNaN(left) && double.IsNaN(right));
    }
  }
}
