using System.Collections.Generic;
using Microsoft.FSharp.Collections;
using Vallavan.Basis;
using static Vallavan.License.PrismFeature;

namespace Vallavan.License;

/// <summary>Defines application profiles supported by Prism for AL</summary>
public static class PrismApplicationProfiles
{
    /// <summary>App profile for Developer edition licence, with every feature</summary>
    public static PrismApplicationProfile Development { get; } = new(
        ProfileEdition.Developer, 
        false, 
        new FSharpSet<PrismFeature>(Reflection.getAllUnionCases<PrismFeature>()));

    /// <summary>App profile for Standard edition licences, with all end-user features</summary>
    public static PrismApplicationProfile Standard { get; } = new(
        ProfileEdition.Standard, 
        false, 
        PrismFeature.AllEndUser);

    /// <summary>The offline usage feature as a list</summary>
    internal static FSharpList<PrismFeature> OfflineUsageList { get; } = FSharpList<PrismFeature>.Cons(OfflineUsage, FSharpList<PrismFeature>.Empty);

    /// <summary>The offline usage feature as a set</summary>
    internal static FSharpSet<PrismFeature> OfflineUsageSet { get; } = new(OfflineUsageList);

    /// <summary>All end-user features</summary>
    internal static FSharpSet<PrismFeature> EndUserFeatureSet { get; } = PrismFeature.AllEndUser;

    /// <summary>App profile for Standard Trial edition licence: end-user features without offline usage</summary>
    public static PrismApplicationProfile StandardTrial { get; } = new(
        ProfileEdition.Standard, 
        isTrial: true, 
        EndUserFeatureSet - OfflineUsageSet);

    /// <summary>App profile for Community edition license</summary>
    public static PrismApplicationProfile Community { get; } = new(
        ProfileEdition.Community, 
        isTrial: false, 
        features: new FSharpSet<PrismFeature>(EndUserFeatureSequence()));

    /// <summary>End-user app profiles: Standard, Standard Trial and Community</summary>
    public static FSharpList<PrismApplicationProfile> AllEndUser { get; } =
        FSharpList<PrismApplicationProfile>.Cons(Standard,
            FSharpList<PrismApplicationProfile>.Cons(StandardTrial,
                FSharpList<PrismApplicationProfile>.Cons(Community,
                    FSharpList<PrismApplicationProfile>.Empty)));
    
    /// <summary>All app profiles: Development followed by the end-user profiles</summary>
    public static FSharpList<PrismApplicationProfile> All { get; } =
        FSharpList<PrismApplicationProfile>.Cons(Development, AllEndUser);

    /// <summary>Features of the Community app profile</summary>
    static IEnumerable<PrismFeature> EndUserFeatureSequence()
    {
        // Community allows only these two features, which is far fewer than the full end-user set.
        yield return FindParameterUsages;
        yield return FindVariableUsages;
    }
}
