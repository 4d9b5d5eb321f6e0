/*
 * Identifies one translation of a single named object in a module, from a source language to a
 * target language, and compares by value so it can serve as a lookup key. The constructor sets the
 * five fields. The derived properties rebuild a qualified object reference and a language pair
 * from those fields on each read. The two ToString forms differ only in how the module is shown.
 */
using System;
using Vallavan.Basis;
using Vallavan.Index.Symbol;
using Vallavan.Syntax;
using Vallavan.Workspace;

namespace Vallavan.Index.Xliff;

[Serializable]
public sealed partial class ObjectLanguageTranslationKey : IEquatable<ObjectLanguageTranslationKey>
{
    internal LanguageTag sourceLanguageTag;
    internal LanguageTag targetLanguageTag;
    internal Guid targetModuleGuid;
    internal ObjectType targetObjectKind;
    internal string targetObjectLabel;

    public ObjectLanguageTranslationKey(
        LanguageTag sourceLanguage,
        LanguageTag targetLanguage,
        Guid targetModuleId,
        ObjectType targetObjectType,
        string targetObjectName)
    {
        sourceLanguageTag = sourceLanguage;
        targetLanguageTag = targetLanguage;
        targetModuleGuid = targetModuleId;
        targetObjectKind = targetObjectType;
        targetObjectLabel = targetObjectName;
    }

    public LanguageTag SourceLanguage => sourceLanguageTag;

    public LanguageTag TargetLanguage => targetLanguageTag;

    public Guid TargetModuleId => targetModuleGuid;

    public ObjectType TargetObjectType => targetObjectKind;

    public string TargetObjectName => targetObjectLabel;

    public QualifiedObjectReference TargetObject
    {
        // A new reference is built on every read: the object name becomes a single-part qualified
        // name inside a name reference, typed by the object kind and scoped to the module id.
        get
        {
            return new(
                TargetModuleId,
                new ObjectReference(
                    TargetObjectType,
                    Reference.NewNameReference(
                        new QualifiedName(
                            [new Identifier(TargetObjectName, null)]))));
        }
    }

    public LanguageToLanguage LanguageMapping
    {
        get
        {
            return new(
                SourceLanguage,
                TargetLanguage);
        }
    }

    /// <summary>
    /// Hashes all five fields, so two keys whose fields all match produce the same hash.
    /// </summary>
    public override int GetHashCode()
    {
        return HashCode.Combine(targetObjectLabel, targetObjectKind, targetModuleGuid, targetLanguageTag, sourceLanguageTag);
    }

    public override bool Equals(object other)
    {
        // Any argument that is not a key, including null, is unequal; keys go through the typed
        // IEquatable equality.
        if (other is ObjectLanguageTranslationKey key)
        {
            return ((IEquatable<ObjectLanguageTranslationKey>)this).Equals(key);
        }

        return false;
    }

    public string ToString(WorkspaceSymbolIndex symbols)
    {
        // Resolves the module id through the symbol index to a readable descriptor, where the
        // parameterless overload prints the raw Guid.
        var targetModuleDescriptor = symbols.ModuleDescriptor(TargetModuleId);
        return $"Translation key from {SourceLanguage} to {TargetLanguage} for {TargetObjectType} {Typex_String.Quote(TargetObjectName, Quoting.WhenNotQuoted)} in {targetModuleDescriptor}";
    }

    public override string ToString()
    {
        return $"Translation key from {SourceLanguage} to {TargetLanguage} for {TargetObjectType} {Typex_String.Quote(TargetObjectName, Quoting.WhenNotQuoted)} in {TargetModuleId}";
    }
}
