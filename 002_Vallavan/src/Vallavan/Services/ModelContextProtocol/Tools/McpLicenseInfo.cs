/*
 * Describes which tools and resources are free and which belong to licensed features, plus a
 * release paired with a flag, as value-style records. McpLicenseInfo holds lists of free tool and
 * resource names and a list of McpLicenseGatingEntry values. Each entry names a feature, says
 * whether it is enabled, and lists the tools and resources tied to it. All three types implement
 * equality, ordering and hashing field by field, and each hash is folded together with
 * RecordHash.Mix. The two license types also fix their JSON property names and order.
 */
namespace Vallavan.Services.ModelContextProtocol.Tools;

using System;
using System.Collections;
using System.Text.Json.Serialization;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.License;

/// <summary>
/// Every GetHashCode below starts from 0 and calls Mix once per field, so the result depends on
/// both the field values and the order they are mixed in.
/// </summary>
internal static class RecordHash
{
    /// <summary>
    /// Adds the running hash shifted left by 6 and right by 2 to the new value and a fixed
    /// constant; the right shift is arithmetic, so the sign bit is kept. Example: Mix(0, 1) =
    /// -1640531527 + (1 + (0 + 0)) = -1640531526.
    /// </summary>
    internal static int Mix(int hash, int value) =>
        -1640531527 + (value + ((hash << 6) + (hash >> 2)));
}

[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class McpLicenseGatingEntry :
    IEquatable<McpLicenseGatingEntry>, IStructuralEquatable,
    IComparable<McpLicenseGatingEntry>, IComparable, IStructuralComparable
{
    /// <summary>
    /// These internal fields are assigned by the constructor and read directly by the equality,
    /// comparison and hashing members rather than through the properties.
    /// </summary>
    internal string featureName;
    internal bool isEnabled;
    internal FSharpList<string> toolNames;
    internal FSharpList<string> resourceNames;

    /// <summary>
    /// Stores the arguments without checks; comparison, hashing and the comparer-based Equals call
    /// methods on both lists, so those members need non-null lists.
    /// </summary>
    public McpLicenseGatingEntry(string feature, bool enabled, FSharpList<string> tools, FSharpList<string> resources)
    {
        featureName = feature;
        isEnabled = enabled;
        toolNames = tools;
        resourceNames = resources;
    }

    /// <summary>
    /// The name and order attributes set the JSON shape: feature, enabled, tools, resources, in
    /// that order.
    /// </summary>
    [JsonPropertyName("feature")]
    [JsonPropertyOrder(0)]
    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public string Feature => featureName;

    [JsonPropertyName("enabled")]
    [JsonPropertyOrder(1)]
    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public bool Enabled => isEnabled;

    [JsonPropertyName("tools")]
    [JsonPropertyOrder(2)]
    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public FSharpList<string> Tools => toolNames;

    [JsonPropertyName("resources")]
    [JsonPropertyOrder(3)]
    [CompilationMapping(SourceConstructFlags.Field, 3)]
    public FSharpList<string> Resources => resourceNames;

    /// <summary>
    /// Uses the %+A structured format, which prints the record's fields with their names.
    /// </summary>
    public override string ToString() =>
        ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<McpLicenseGatingEntry, string>>(
            new PrintfFormat<FSharpFunc<McpLicenseGatingEntry, string>, Unit, string, string, McpLicenseGatingEntry>("%+A"))
            .Invoke(this);

    /// <summary>
    /// Returns the first nonzero result in this order: feature name (ordinal), enabled flag, tool
    /// list, resource list. A null other gives 1.
    /// </summary>
    private int CompareWith(McpLicenseGatingEntry other, IComparer comp)
    {
        if (other == null)
        {
            return 1;
        }

        int result = string.CompareOrdinal(featureName, other.featureName);
        if (result != 0)
        {
            return result;
        }

        // Maps false to 0 and true to 1, so with equal names an enabled entry sorts after a
        // disabled one: true against false gives 1 - 0 = 1.
        result = (isEnabled ? 1 : 0) - (other.isEnabled ? 1 : 0);
        if (result != 0)
        {
            return result;
        }

        // The lists compare element by element through comp, so the caller's comparer decides how
        // the names order.
        result = toolNames.CompareTo((object)other.toolNames, comp);
        if (result != 0)
        {
            return result;
        }

        return resourceNames.CompareTo((object)other.resourceNames, comp);
    }

    public int CompareTo(McpLicenseGatingEntry obj) => CompareWith(obj, LanguagePrimitives.GenericComparer);

    /// <summary>
    /// A non-null object of another type throws InvalidCastException. Null passes the cast and
    /// yields 1.
    /// </summary>
    public int CompareTo(object obj) => CompareTo((McpLicenseGatingEntry)obj);

    public int CompareTo(object obj, IComparer comp) => CompareWith((McpLicenseGatingEntry)obj, comp);

    /// <summary>
    /// Mixes the fields in reverse declaration order: resources, tools, enabled, feature. The name
    /// uses string.GetHashCode instead of comp, matching the ordinal string.Equals applied to it in
    /// both Equals overloads; a null name contributes 0.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
        int hash = 0;
        hash = RecordHash.Mix(hash, resourceNames.GetHashCode(comp));
        hash = RecordHash.Mix(hash, toolNames.GetHashCode(comp));
        hash = RecordHash.Mix(hash, isEnabled ? 1 : 0);
        hash = RecordHash.Mix(hash, featureName == null ? 0 : featureName.GetHashCode());
        return hash;
    }

    public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    /// <summary>
    /// Checks the name and flag first and reaches the comp-based list comparisons only when both
    /// match.
    /// </summary>
    public bool Equals(McpLicenseGatingEntry obj, IEqualityComparer comp) =>
        obj != null
        && string.Equals(featureName, obj.featureName)
        && isEnabled == obj.isEnabled
        && toolNames.Equals((object)obj.toolNames, comp)
        && resourceNames.Equals((object)obj.resourceNames, comp);

    public bool Equals(object obj, IEqualityComparer comp) =>
        obj is McpLicenseGatingEntry other && Equals(other, comp);

    /// <summary>
    /// Same checks as the comparer overload, but the lists use the F# generic equality intrinsic
    /// instead of a supplied comparer.
    /// </summary>
    public bool Equals(McpLicenseGatingEntry obj) =>
        obj != null
        && string.Equals(featureName, obj.featureName)
        && isEnabled == obj.isEnabled
        && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(toolNames, obj.toolNames)
        && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(resourceNames, obj.resourceNames);

    /// <summary>
    /// Null or any other type gives false before delegating.
    /// </summary>
    public override bool Equals(object obj) =>
        obj is McpLicenseGatingEntry other && Equals(other);
}

/// <summary>
/// Equality, ordering and hashing reach each McpLicenseGatingEntry through the list members of
/// gatedFeatureList.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class McpLicenseInfo :
    IEquatable<McpLicenseInfo>, IStructuralEquatable,
    IComparable<McpLicenseInfo>, IComparable, IStructuralComparable
{
    internal FSharpList<string> freeToolNames;
    internal FSharpList<string> freeResourceNames;
    internal FSharpList<McpLicenseGatingEntry> gatedFeatureList;

    public McpLicenseInfo(FSharpList<string> freeTools, FSharpList<string> freeResources, FSharpList<McpLicenseGatingEntry> gatedFeatures)
    {
        freeToolNames = freeTools;
        freeResourceNames = freeResources;
        gatedFeatureList = gatedFeatures;
    }

    /// <summary>
    /// The JSON shape is freeTools, freeResources, gatedFeatures, in that order.
    /// </summary>
    [JsonPropertyName("freeTools")]
    [JsonPropertyOrder(0)]
    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public FSharpList<string> FreeTools => freeToolNames;

    [JsonPropertyName("freeResources")]
    [JsonPropertyOrder(1)]
    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public FSharpList<string> FreeResources => freeResourceNames;

    [JsonPropertyName("gatedFeatures")]
    [JsonPropertyOrder(2)]
    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public FSharpList<McpLicenseGatingEntry> GatedFeatures => gatedFeatureList;

    public override string ToString() =>
        ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<McpLicenseInfo, string>>(
            new PrintfFormat<FSharpFunc<McpLicenseInfo, string>, Unit, string, string, McpLicenseInfo>("%+A"))
            .Invoke(this);

    /// <summary>
    /// Orders by free tools, then free resources, then the gated feature lists element by element,
    /// returning the first nonzero result. A null other gives 1.
    /// </summary>
    private int CompareWith(McpLicenseInfo other, IComparer comp)
    {
        if (other == null)
        {
            return 1;
        }

        int result = freeToolNames.CompareTo((object)other.freeToolNames, comp);
        if (result != 0)
        {
            return result;
        }

        result = freeResourceNames.CompareTo((object)other.freeResourceNames, comp);
        if (result != 0)
        {
            return result;
        }

        return gatedFeatureList.CompareTo((object)other.gatedFeatureList, comp);
    }

    public int CompareTo(McpLicenseInfo obj) => CompareWith(obj, LanguagePrimitives.GenericComparer);

    /// <summary>
    /// Casts first, so another type throws InvalidCastException, while null reaches CompareWith and
    /// gives 1.
    /// </summary>
    public int CompareTo(object obj) => CompareTo((McpLicenseInfo)obj);

    public int CompareTo(object obj, IComparer comp) => CompareWith((McpLicenseInfo)obj, comp);

    /// <summary>
    /// Mixes gated features, free resources and free tools, the reverse of declaration order, as
    /// the entry type does.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
        int hash = 0;
        hash = RecordHash.Mix(hash, gatedFeatureList.GetHashCode(comp));
        hash = RecordHash.Mix(hash, freeResourceNames.GetHashCode(comp));
        hash = RecordHash.Mix(hash, freeToolNames.GetHashCode(comp));
        return hash;
    }

    public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    public bool Equals(McpLicenseInfo obj, IEqualityComparer comp) =>
        obj != null
        && freeToolNames.Equals((object)obj.freeToolNames, comp)
        && freeResourceNames.Equals((object)obj.freeResourceNames, comp)
        && gatedFeatureList.Equals((object)obj.gatedFeatureList, comp);

    public bool Equals(object obj, IEqualityComparer comp) =>
        obj is McpLicenseInfo other && Equals(other, comp);

    /// <summary>
    /// All three lists must be equal under the F# generic equality intrinsic, checked in
    /// declaration order.
    /// </summary>
    public bool Equals(McpLicenseInfo obj) =>
        obj != null
        && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(freeToolNames, obj.freeToolNames)
        && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(freeResourceNames, obj.freeResourceNames)
        && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(gatedFeatureList, obj.gatedFeatureList);

    public override bool Equals(object obj) =>
        obj is McpLicenseInfo other && Equals(other);
}

/// <summary>
/// Carries no JSON attributes, unlike the two license types, so its serialized names are not fixed
/// here.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class LatestRelease :
    IEquatable<LatestRelease>, IStructuralEquatable,
    IComparable<LatestRelease>, IComparable, IStructuralComparable
{
    internal PublishedRelease publishedRelease;
    internal bool isUpdate;

    public LatestRelease(PublishedRelease release, bool isUpdate)
    {
        publishedRelease = release;
        this.isUpdate = isUpdate;
    }

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public PublishedRelease Release => publishedRelease;

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public bool IsUpdate => isUpdate;

    public override string ToString() =>
        ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<LatestRelease, string>>(
            new PrintfFormat<FSharpFunc<LatestRelease, string>, Unit, string, string, LatestRelease>("%+A"))
            .Invoke(this);

    /// <summary>
    /// Compares the releases first through PublishedRelease's own structural CompareTo with comp,
    /// and the flag only on a tie.
    /// </summary>
    private int CompareWith(LatestRelease other, IComparer comp)
    {
        if (other == null)
        {
            return 1;
        }

        int result = publishedRelease.CompareTo((object)other.publishedRelease, comp);
        if (result != 0)
        {
            return result;
        }

        // false sorts before true: false against true gives 0 - 1 = -1.
        return (isUpdate ? 1 : 0) - (other.isUpdate ? 1 : 0);
    }

    public int CompareTo(LatestRelease obj) => CompareWith(obj, LanguagePrimitives.GenericComparer);

    public int CompareTo(object obj) => CompareTo((LatestRelease)obj);

    public int CompareTo(object obj, IComparer comp) => CompareWith((LatestRelease)obj, comp);

    /// <summary>
    /// Mixes the flag before the release, again in reverse declaration order.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
        int hash = 0;
        hash = RecordHash.Mix(hash, isUpdate ? 1 : 0);
        hash = RecordHash.Mix(hash, publishedRelease.GetHashCode(comp));
        return hash;
    }

    public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    public bool Equals(LatestRelease obj, IEqualityComparer comp) =>
        obj != null
        && publishedRelease.Equals((object)obj.publishedRelease, comp)
        && isUpdate == obj.isUpdate;

    public bool Equals(object obj, IEqualityComparer comp) =>
        obj is LatestRelease other && Equals(other, comp);

    /// <summary>
    /// Unlike the comparer overload, compares the releases with their own Equals, so no comparer is
    /// passed to PublishedRelease.
    /// </summary>
    public bool Equals(LatestRelease obj) =>
        obj != null
        && publishedRelease.Equals(obj.publishedRelease)
        && isUpdate == obj.isUpdate;

    public override bool Equals(object obj) =>
        obj is LatestRelease other && Equals(other);
}
