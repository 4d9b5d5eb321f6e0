using System;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.License;

/// <summary>An application profile: the edition, whether it is a trial, and the features it enables.</summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class PrismApplicationProfile
{
    internal readonly ProfileEdition edition;
    internal readonly bool isTrial;
    internal readonly FSharpSet<PrismFeature> features;

    public PrismApplicationProfile(ProfileEdition edition, bool isTrial, FSharpSet<PrismFeature> features)
    {
        this.edition = edition;
        this.isTrial = isTrial;
        this.features = features;
    }

    public ProfileEdition Edition => edition;

    public bool IsTrial => isTrial;

    public FSharpSet<PrismFeature> Features => features;

    /// <summary>The edition's name, with " Trial" for a trial profile, e.g. "Standard Trial".</summary>
    public string Name => isTrial ? edition + " Trial" : edition.ToString();

    public bool HasDeveloperFeatures => features.Contains(PrismFeature.Developer);

    public override string ToString() => Name;
}
