using System;

namespace Vallavan.Index.Xliff;

public sealed partial class ObjectLanguageTranslationKey
{
    /// <summary>Equal when every field is: the names compare ordinally, as GetHashCode hashes them.</summary>
    public bool Equals(ObjectLanguageTranslationKey other) =>
        other is not null
        && string.Equals(targetObjectLabel, other.targetObjectLabel, StringComparison.Ordinal)
        && targetObjectKind == other.targetObjectKind
        && targetModuleGuid == other.targetModuleGuid
        && Equals(targetLanguageTag, other.targetLanguageTag)
        && Equals(sourceLanguageTag, other.sourceLanguageTag);
}
