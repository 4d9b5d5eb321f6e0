namespace Vallavan.Services.Dump.Canonical;

public static partial class Identity
{
    /// <summary>The key of a module, from its canonical GUID string.</summary>
    public static ModuleKey composeModuleKey(string canonicalModuleGuid) =>
        ModuleKey.NewModuleKey(sha(new[] { "module", canonicalModuleGuid }));

    /// <summary>The key of a file, from its canonical path.</summary>
    public static FilePathKey composeFilePathKey(string canonicalFilePath) =>
        FilePathKey.NewFilePathKey(sha(new[] { "file", canonicalFilePath }));

    /// <summary>The key of a namespace, from its canonical name ("" for the global namespace).</summary>
    public static NamespaceKey composeNamespaceKey(string canonicalNamespace) =>
        NamespaceKey.NewNamespaceKey(sha(new[] { "namespace", canonicalNamespace }));

    /// <summary>
    /// The key of a reference that a module may qualify: its object type and its canonical form
    /// ("id:…" or "name:…"), independent of the module it is seen from.
    /// </summary>
    public static QualifiableRefKey composeQualifiableRefKey(string objectType, string canonicalRef) =>
        QualifiableRefKey.NewQualifiableRefKey(sha(new[] { "qableRef", objectType, canonicalRef }));

    /// <summary>
    /// The key of a graph node: the key of the object it belongs to ("" for none), its kind
    /// ("module", "object", "type", "dispatch", "builtin", "declaration", "dotnet") and its local part.
    /// </summary>
    public static NodeKey composeNodeKey(string objectKeyHex, string kind, string localPart) =>
        NodeKey.NewNodeKey(sha(new[] { "node", objectKeyHex, kind, localPart }));
}
