/*
 * Supplies the tail of the ModuleEntry ordering: once the earlier fields have given a result, the
 * remaining fields are compared in a fixed order and the first nonzero difference is returned.
 */
using System.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Services.ModelContextProtocol.Data;

namespace Vallavan.Services.ModelContextProtocol.Tools
{
    public static partial class ListModulesMcpData
    {
        /// <summary>
        /// Uses the F# generic comparer for the origin option; the counts and the provenance do not
        /// go through a comparer.
        /// </summary>
        internal static int CompareTrailingFields(ModuleEntry self, ModuleEntry other, int result, Unit unitVar)
        {
            return CompareTrailingFieldsWithComparer(LanguagePrimitives.GenericComparer, self, other, result, unitVar);
        }

        /// <summary>
        /// The fields after objectCount, in declaration order: dependency count, declared dependency
        /// count, origin, source provenance. A positive earlier result is returned as is.
        /// </summary>
        internal static int CompareTrailingFieldsWithComparer(IComparer comp, ModuleEntry self, ModuleEntry other, int result, Unit unitVar)
        {
            // Only a positive earlier result ends the comparison here; a zero or negative result
            // lets the trailing fields decide.
            if (result > 0)
            {
                return result;
            }
            int num = CompareCounts(self.dependencyCount, other.dependencyCount);
            if (num != 0)
            {
                return num;
            }
            num = CompareCounts(self.declaredDependencyCount, other.declaredDependencyCount);
            if (num != 0)
            {
                return num;
            }
            // The origin is an option, compared through comp with F# generic comparison.
            num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<McpData.ModuleOrigin>>(comp, self.origin, other.origin);
            if (num != 0)
            {
                return num;
            }
            // The provenance is an enum cast to int, so its numeric values order it.
            return CompareCounts((int)self.sourceProvenance, (int)other.sourceProvenance);
        }
    }
}
