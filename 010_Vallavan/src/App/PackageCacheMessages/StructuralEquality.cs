/*
 * Hashes and compares Module records field by field through F# generic equality. AllFields lays
 * out the five leading fields, then the rest, in a fixed order. GetModuleHashCode folds that
 * sequence into one int, and ModulesEqual walks it pairwise. ModuleFieldsEqual walks only the rest
 * and relies on its caller for the first five.
 */
using System.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Workspace;

namespace App.PackageCacheMessages
{
    /// <summary>
    /// Structural equality and hashing for Module records: every field takes part, compared with
    /// the F# generic equality under the given comparer.
    /// </summary>
    internal static class StructuralEquality
    {
        /// <summary>The fields after id, name, publisher, brief and description, in record order.</summary>
        private static object[] RemainingFields(Module m) => new object[]
        {
            m.versionText, m.eulaUrl, m.privacyStatementUrl, m.helpUrl, m.homeUrl, m.logoPath, m.dependencySet,
            m.screenshotSet, m.platformName, m.idRangeSet, m.showMyCodeFlag, m.resourceExposurePolicyValue,
            m.targetValue, m.contextHelpUrl, m.helpBaseAddress, m.supportedLocaleSet, m.runtimeName, m.featureList,
            m.internalsVisibleSet, m.compatibilityKey, m.applicationName, m.propagateDependenciesFlag,
            m.preprocessorSymbolSet, m.insightsKey, m.insightsConnectionText, m.keyVaultUrlSet, m.suppressedWarningSet,
            m.testCommand, m.sourceCommit, m.buildInfo, m.alternateIdList, m.resourceFolderList,
        };

        private static object[] AllFields(Module m)
        {
            object[] rest = RemainingFields(m);
            // Five slots for the leading fields come first, and the rest are copied in from index
            // 5, which keeps one fixed order for hashing.
            object[] all = new object[rest.Length + 5];
            all[0] = m.moduleGuid;
            all[1] = m.moduleName;
            all[2] = m.publisherName;
            all[3] = m.briefText;
            all[4] = m.descriptionText;
            rest.CopyTo(all, 5);
            return all;
        }

        internal static int GetModuleHashCode(IEqualityComparer comp, Module @this, Unit unitVar)
        {
            int hash = 0;
            foreach (object field in AllFields(@this))
            {
                // Each step mixes the field hash with shifted copies of the running value and adds
                // the constant, and int arithmetic wraps on overflow. For example, with hash 0 and
                // a first field hashing to 7, hash becomes -1640531520. Because the previous value
                // is shifted in, reordering the fields changes the result.
                hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, field) + ((hash << 6) + (hash >> 2)));
            }
            return hash;
        }

        /// <summary>Compares the fields that Module.Equals has not already compared.</summary>
        internal static bool ModuleFieldsEqual(Module @this, Module obj, IEqualityComparer comp, Unit unitVar)
        {
            object[] a = RemainingFields(@this);
            object[] b = RemainingFields(obj);
            for (int i = 0; i < a.Length; i++)
            {
                // Stops at the first field that differs. Fields are compared under the given
                // comparer, so its equality rules apply.
                if (!LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, a[i], b[i]))
                {
                    return false;
                }
            }
            return true;
        }

        internal static bool ModulesEqual(Module @this, Module obj, Unit unitVar)
        {
            object[] a = AllFields(@this);
            object[] b = AllFields(obj);
            for (int i = 0; i < a.Length; i++)
            {
                // Uses the equivalence-relation form of generic equality, with no comparer
                // argument. Both modules must be non-null, because their fields are read directly.
                if (!LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(a[i], b[i]))
                {
                    return false;
                }
            }
            return true;
        }
    }
}
