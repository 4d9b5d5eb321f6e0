using System;

namespace Vallavan.License;

/// <summary>
/// Marks the <see cref="PrismFeature"/> cases that find usages; the MCP licence provider answers
/// <see cref="PrismFeature.Any"/> from the cases that carry it.
/// </summary>
[Serializable]
[AttributeUsage(AttributeTargets.Method | AttributeTargets.Property)]
public sealed class FindUsagesFeatureAttribute : Attribute
{
}
