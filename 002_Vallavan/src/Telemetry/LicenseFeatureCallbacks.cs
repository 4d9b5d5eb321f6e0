/*
 * Wraps license queries as singleton F# function values so F# code can take them as callbacks.
 * Each class keeps no state and is reached through its static Instance. Two return fixed results,
 * one inspects a feature's union-case attribute by reflection, and two read
 * LicenseManager.Instance each time they are invoked.
 */
using System;
using Microsoft.FSharp.Core;
using Vallavan.License;

#nullable enable

namespace Telemetry;

internal static class UncheckedStatusFactory
{
    [Serializable]
    internal sealed class UncheckedStatusFunc : FSharpFunc<Unit, ProductVersionStatus>
    {
        internal UncheckedStatusFunc()
        {
        }

        public override ProductVersionStatus Invoke(Unit unitVar0) => ProductVersionStatus.Unchecked;

        internal static readonly UncheckedStatusFunc Instance = new UncheckedStatusFunc();
    }
}

internal static class LicenseFeatureCallbacks
{
    [Serializable]
    internal sealed class FindUsagesFeatureCheck : FSharpFunc<PrismFeature, bool>
    {
        internal FindUsagesFeatureCheck()
        {
        }

        /// <summary>
        /// tryGetUnionCaseAttribute yields an F# option, and a non-null result is Some, so this is
        /// true exactly when the feature's union case carries FindUsagesFeatureAttribute.
        /// </summary>
        public override bool Invoke(PrismFeature feature) => Vallavan.Basis.Reflection.tryGetUnionCaseAttribute<PrismFeature, FindUsagesFeatureAttribute>(feature) != null;

        internal static readonly FindUsagesFeatureCheck Instance = new FindUsagesFeatureCheck();
    }

    [Serializable]
    internal sealed class NoLicenseHashFunc : FSharpFunc<Unit, FSharpOption<string>>
    {
        internal NoLicenseHashFunc()
        {
        }

        /// <summary>
        /// null is the runtime form of FSharpOption None, so every call reports that there is no
        /// license hash.
        /// </summary>
        public override FSharpOption<string> Invoke(Unit unitVar0) => null!;

        internal static readonly NoLicenseHashFunc Instance = new NoLicenseHashFunc();
    }

    [Serializable]
    internal sealed class IsFeatureEnabledFunc : FSharpFunc<PrismFeature, bool>
    {
        internal IsFeatureEnabledFunc()
        {
        }

        public override bool Invoke(PrismFeature feature) => LicenseManager.Instance.IsEnabled(feature);

        internal static readonly IsFeatureEnabledFunc Instance = new IsFeatureEnabledFunc();
    }

    [Serializable]
    internal sealed class LicenseHashFunc : FSharpFunc<Unit, FSharpOption<string>>
    {
        internal LicenseHashFunc()
        {
        }

        public override FSharpOption<string> Invoke(Unit unitVar0) => LicenseManager.Instance.CurrentLicenseStatus.TryGetLicenseHash;

        internal static readonly LicenseHashFunc Instance = new LicenseHashFunc();
    }
}
